using System.Text.RegularExpressions;
using static ShopTests.WebSite.GiftStore;

namespace ShopTests.WebSite
{
    /// <summary>The gift-card storefront as a shopper uses it: lists, product pages, the cart, gift cards and orders.</summary>
    public class StoreTests
    {
        [Fact]
        public async Task HomePageShowsHotProductsTopicsBrandsBulletinAndTheLastViewedProduct()
        {
            var name = Unique("hot");
            var product = Product(name, 12, Category(Unique("c")), $",proisnew1=1,proorder={First()}");
            var brand = Unique("brand");
            Insert($"insert into DB_Pinpai(pinpainame,visible,pinpaiorder) values('{brand}',1,{First()})");
            var pic = Unique("topic") + ".jpg";
            Insert($"insert into DB_Topic(topic,pic,picurl,visible,isnew,location,topicorder) values('t','{pic}','',1,1,0,{First()})");
            if (Scalar("select count(*) from tbBulletin") == "0") Insert("insert into tbBulletin(Bulletin) values('欢迎光临')");

            var b = new Browser();
            await b.Get(Browser.WebSite + "/");
            Assert.EndsWith("/cn/index.aspx", b.Url);
            Assert.Contains("href=\"hotpro.aspx?sid=1\"", b.Html);
            Assert.Contains("href=\"products_category.aspx\">商品分类</a>", b.Html);
            Assert.Contains("href=\"../div.aspx\"", b.Html);
            Assert.Contains($"title='{name}'", b.Html);
            Assert.Contains(brand, b.Html);
            Assert.Contains(pic, b.Html);
            Assert.DoesNotContain(name, b.Html[b.Html.IndexOf("最近浏览")..]);
            Assert.Contains(Scalar("select Bulletin from tbBulletin order by Id limit 1"), await b.Get(Cn + "Bulletin.aspx"));

            await b.Get(Cn + "products_details.aspx?pid=" + product);
            await b.Get(Cn + "index.aspx");
            Assert.Contains(name, b.Html[b.Html.IndexOf("最近浏览")..]);
        }

        [Fact]
        public async Task CategoryListPagesTheProductsOfItsSubcategoriesAndFiltersByBrandAndKeyword()
        {
            var size = int.Parse(Scalar("select shoppage from DB_Shopconfig where shopid=1"));
            var top = Unique("top");
            var sub = Unique("sub");
            var topId = Category(top);
            var brand = Unique("brand");
            var brandId = Insert($"insert into DB_Pinpai(pinpainame,visible) values('{brand}',1)");
            Insert($"insert into DB_Propei(proid,proids,pronames) values({topId},{brandId},'{brand}')");
            var subId = Category(sub, topId);
            var name = Unique("p");
            for (int i = 0; i <= size; i++)
                Product($"{name}-{i:000}", 10 + i, subId, $",proorder={i}" + (i == 0 ? $",propinpai={brandId}" : ""));

            var b = new Browser();
            await b.Get(Cn + "products_category.aspx?typeid=" + topId);
            Assert.Contains($">{top}</span>", b.Html);
            Assert.Contains($"typeid={subId}'>{sub}</a>", b.Html);
            Assert.Contains($"pinid={brandId}'>{brand}</a>", b.Html);
            Assert.Contains($"{name}-000", b.Html);
            Assert.DoesNotContain($"{name}-{size:000}", b.Html);
            Assert.Contains("1/2", b.Html);

            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "productsList", ["__EVENTARGUMENT"] = "1" });
            Assert.Contains($"{name}-{size:000}", b.Html);
            Assert.DoesNotContain($"{name}-000", b.Html);

            await b.Get(Cn + $"products_category.aspx?typeid={topId}&pinid={brandId}");
            Assert.Contains($"{name}-000", b.Html);
            Assert.DoesNotContain($"{name}-001", b.Html);

            await b.PostFields(Cn + "products_category.aspx", new Dictionary<string, string> { ["keyname"] = $"{name}-002" });
            Assert.Contains($"{name}-002", b.Html);
            Assert.DoesNotContain($"{name}-003", b.Html);
        }

        [Fact]
        public async Task HotListShowsTheFlaggedProductsInStock()
        {
            var cat = Category(Unique("c"));
            var shown = Unique("retail");
            var soldOut = Unique("soldout");
            Product(shown, 20, cat, $",proisnew3=1,proorder={First()}");
            Product(soldOut, 20, cat, $",proisnew3=1,proku1=0,proorder={First()}");
            var pic = Unique("side") + ".jpg";
            Insert($"insert into DB_Topic(topic,pic,picurl,visible,isnew,location) values('t','{pic}','',1,1,0)");
            Insert("insert into DB_Shuxintype(shuxinid,shuxiname) select 3,'零售商品' from dual where not exists (select 1 from DB_Shuxintype where shuxinid=3)");

            var html = await new Browser().Get(Cn + "hotpro.aspx?sid=3");
            Assert.Contains(shown, html);
            Assert.Contains("零售价:", html);
            Assert.Contains(Scalar("select shuxiname from DB_Shuxintype where shuxinid=3"), html);
            Assert.DoesNotContain(soldOut, html);
            Assert.Contains($"<img src='{pic}' border='0' width='170' />", html);
        }

        [Fact]
        public async Task TopicShowsItsIntroductionAndItsProducts()
        {
            var name = Unique("tp");
            var product = Product(name, 20, Category(Unique("c")));
            var intro = Unique("intro");
            var topic = Insert($"insert into DB_Topic(topic,content,visible) values('t','{intro}',1)");
            Insert($"insert into DB_Topicpro(topicid,proid) values({topic},{product})");

            var html = await new Browser().Get(Cn + "topic.aspx?tid=" + topic);
            Assert.Contains(intro, html);
            Assert.Contains($"products_details.aspx?pid={product}'>{name}</a>", html);
        }

        [Fact]
        public async Task ProductPageShowsThePromotionPricePicturesRelatedProductsArticlesAndAccessoriesAndCountsTheVisit()
        {
            var cat = Unique("c");
            var name = Unique("pd");
            var product = Product(name, 80, Category(cat), ",iscuxao=1,proprice4=66,propic1='big.jpg',propic2='small.jpg'");
            Insert($"insert into DB_Shoppic(picurl,content,proid) values('album/{name}.jpg','',{product})");
            var related = Unique("rel");
            Insert($"insert into DB_Proxian(proid,proids) values({product},{Product(related, 20, 0)})");
            var part = Unique("part");
            Insert($"insert into DB_Propei(proid,proids) values({product},{Product(part, 5, 0, ",promsg='配件说明'")})");
            var article = Unique("news");
            Insert($"insert into DB_Pronew(proid,newsid) values({product},{Insert($"insert into DB_News(typeid,newsname,updatetime) values(1,'{article}',now())")})");

            var b = new Browser();
            await b.Get(Cn + "products_details.aspx?pid=" + product);
            Assert.Contains($"<h1>{name}</h1>", b.Html);
            Assert.Contains("兑换价：66.00", b.Html);
            Assert.Contains("市场价：90.00", b.Html);
            Assert.Contains($"<span class='text_red03'>{cat}</span>", b.Html);
            Assert.Contains($"uploadfile/album/{name}.jpg", b.Html);
            await b.Get(Cn + "products_details.aspx?pid=" + product);
            Assert.Equal("2", Scalar($"select clicks from DB_Shoppro where proid={product}"));
            Assert.Equal("1", Scalar($"select count(*) from tblLastBrowesProduct where proid={product}"));

            Assert.Contains(related, await b.Get(Cn + "products_detfrm1.aspx?pid=" + product));
            Assert.Contains(article, await b.Get(Cn + "products_detfrm2.aspx?pid=" + product));
            Assert.Contains("配件说明", await b.Get(Cn + "products_detfrm3.aspx?pid=" + product));
            Assert.Contains(part, b.Html);
            Assert.Contains("无相关产品", await b.Get(Cn + "products_detfrm1.aspx?pid=" + Product(Unique("x"), 1, 0)));
        }

        [Fact]
        public async Task ReviewFrameStoresAReviewAndListsItWithItsStars()
        {
            var product = Product(Unique("rv"), 10, 0);
            var title = Unique("title");
            var b = new Browser();
            await b.Get(Cn + "products_detfrm4.aspx?pid=" + product);
            await b.PostBack(new Dictionary<string, string> { ["title"] = title, ["content"] = "很好", ["score"] = "4" }, "Button1");
            Assert.Contains("评论提交成功", b.Html);
            Assert.Equal("0|4|很好", Scalar($"select concat(memberid,'|',score,'|',content) from DB_Comment where title='{title}'"));

            await b.Get(Cn + "products_detfrm4.aspx?pid=" + product);
            Assert.Contains($"<b>{title}</b>", b.Html);
            Assert.Equal(4, Regex.Matches(b.Html, "star\\.gif").Count);
            Assert.Contains("暂未回复", b.Html);

            var reviewer = Unique("rm");
            Insert($"insert into DB_Comment(proid,memberid,title,content,score,updatetime) values({product},{Member(reviewer, "pw")},'t{reviewer}','好',5,now()+interval 1 hour)");
            await b.Get(Cn + "products_detfrm4.aspx?pid=" + product);
            Assert.Contains($"{reviewer}为此商品评分", b.Html);
            Assert.Matches($"<b>{title}</b>[^<]*</span>(&nbsp;)*游客为此商品评分", b.Html);
        }

        [Fact]
        public async Task CartLineTakesThePromotionPriceAndAddingAgainSetsItsQuantityAndTotal()
        {
            var product = Product(Unique("cart"), 50, 0, ",iscuxao=1,proprice4=40,proscore1=3");
            var b = new Browser();
            Assert.Contains("account.aspx?type=0", await AddToCart(b, product, 2, "红色"));
            var temp = Scalar($"select temp from DB_Car where productid={product}");
            Assert.NotEqual("0", temp);
            Assert.Equal("2|40.00|80.00|6|0", Scalar($"select concat(pronum,'|',price,'|',sumprice,'|',sumscore,'|',flag) from DB_Car where productid={product}"));

            await AddToCart(b, product, 3, "红色");
            Assert.Equal("1", Scalar($"select count(*) from DB_Car where productid={product}"));
            Assert.Equal("3|40.00|120.00|9", Scalar($"select concat(pronum,'|',price,'|',sumprice,'|',sumscore) from DB_Car where productid={product}"));

            await AddToCart(b, product, 1, "蓝色");
            Assert.Equal("2", Scalar($"select count(*) from DB_Car where productid={product} and temp='{temp}'"));
        }

        [Fact]
        public async Task PayPageListsTheInstalledPaymentsOfTheChosenKindAndCarriesTheOrderOn()
        {
            var bank = Unique("bank");
            var online = Unique("online");
            var off = Unique("off");
            Insert($"insert into DB_Pay(payname,paycontent,pay,payauthor,flag) values('{bank}','汇款',2,'银行转账',1),('{online}','网银',0,'在线支付',1),('{off}','',0,'银行转账',0)");
            var b = new Browser();
            await b.PostFields(Cn + "account_pay.aspx", new Dictionary<string, string>
            {
                ["carid"] = "7", ["cname"] = "李四", ["post"] = "519000", ["address"] = "珠海路2号", ["totalprice"] = "99", ["chk1"] = "1", ["pay"] = "1"
            });
            Assert.Contains(bank, b.Html);
            Assert.DoesNotContain(online, b.Html);
            Assert.DoesNotContain(off, b.Html);
            Assert.Contains("name=\"post\" value=\"519000\"", b.Html);
            Assert.Contains("name=\"cname1\" value=\"李四\"", b.Html);
            Assert.Contains("name=\"totalprice\" value=\"99\"", b.Html);
            Assert.Contains("<form method=\"post\" action=\"order.aspx\">", b.Html);

            Assert.Equal("index.aspx", ScriptTarget(await b.Get(Cn + "account_pay.aspx")));
        }

        [Fact]
        public async Task OrderPaidByOtherMeansTakesTheCartLinesAndTheStockAndShowsItsDetails()
        {
            var name = Unique("ord");
            var product = Product(name, 30, 0);
            var b = new Browser();
            await AddToCart(b, product, 2);
            var car = Scalar($"select carid from DB_Car where productid={product}");
            var code = Unique("OC");

            var oid = Regex.Match(await Checkout(b, "0", car, 60, code, "王五"), "order\\.aspx\\?oid=(\\d+)").Groups[1].Value;
            Assert.Equal($"6|60.00|0.00|王五|王五|{code}|0", Scalar($"select concat(pay,'|',totalprice,'|',cardprice,'|',cname,'|',cname1,'|',ordercode,'|',states) from DB_Order where orderid={oid}"));
            Assert.Equal($"1|{oid}", Scalar($"select concat(flag,'|',orderid) from DB_Car where carid={car}"));
            Assert.Equal("8", Scalar($"select proku1 from DB_Shoppro where proid={product}"));

            await b.Get(Cn + "order.aspx?oid=" + oid);
            Assert.Contains($"订单编号：{code}", b.Html);
            Assert.Contains($"class='blue' target=_blank>{name}</a>", b.Html);
            Assert.Contains("商品总额：60.00", b.Html);

            await b.Get(Cn + "order_details.aspx?oid=" + oid);
            Assert.Contains($"<span id=\"ordercode\">{code}</span>", b.Html);
            Assert.Contains("<span id=\"states\">新订单</span>", b.Html);
            Assert.Contains("<span id=\"post\">519000</span>", b.Html);
            Assert.Contains("应付金额：60.00", b.Html);
        }

        [Fact]
        public async Task CartListsTheShoppersLinesAndItsFormLeadsThroughThePayPageToAnOrderInTheOrderList()
        {
            var name = Unique("cart");
            var product = Product(name, 25, 0);
            var b = new Browser();
            await b.Get(Cn + ScriptTarget(await AddToCart(b, product, 2, "红色")));
            Assert.Contains($">{name}</a><br />红色</td><td>25.00元</td><td>2</td><td>50.00元</td>", b.Html);
            Assert.Contains("商品总额：50.00", b.Html);
            var code = b.HiddenFields()["ordercode"];

            await b.PostBack(new Dictionary<string, string> { ["cname"] = "赵六", ["address"] = "珠海路3号", ["pay"] = "2" });
            Assert.Contains("name=\"cname1\" value=\"赵六\"", b.Html);
            var oid = Regex.Match(await b.PostBack(new Dictionary<string, string> { ["senddate"] = "2030-01-02" }), "order\\.aspx\\?oid=(\\d+)").Groups[1].Value;
            Assert.Equal($"1|{oid}|赵六|50.00", Scalar($"select concat(c.flag,'|',c.orderid,'|',o.cname,'|',o.totalprice) from DB_Car c join DB_Order o on o.orderid=c.orderid where c.productid={product}"));
            await b.PostFields(Cn + "orderlist.aspx", new Dictionary<string, string> { ["orderkey"] = code });
            Assert.Contains($"order_details.aspx?oid={oid}' target=_blank>{code}</a>", b.Html);
        }

        [Fact]
        public async Task ProfessionAreaOffersTheCardsZoneAndTakesAnOrderOnlyForTheCardsWholeValue()
        {
            var (area, type) = CardType(Unique("zone"));
            var (otherArea, _) = CardType(Unique("other"));
            var zoneName = Unique("zp");
            var zone = Product(zoneName, 100, 0, $",proisnew2=1,ProfessionAreaTypeId={area},proorder={First()}");
            var otherName = Unique("op");
            Product(otherName, 100, 0, $",proisnew2=1,ProfessionAreaTypeId={otherArea},proorder={First()}");
            var card = Card(type, 100);

            var b = new Browser();
            await CardLogin(b, card.code, card.password);
            Assert.Contains("您的礼品卡余额为:100,", b.Html);
            Assert.Contains(zoneName, b.Html);
            Assert.DoesNotContain(otherName, b.Html);
            Assert.Contains("account.aspx?type=1", await AddToCart(b, zone, 1));
            var car = Scalar($"select carid from DB_Car where productid={zone} and temp='{card.code}'");

            var code = Unique("ZC");
            Assert.Contains("购买失败", await Checkout(b, "1", car, 90, code));
            Assert.Equal("1|0", Scalar($"select concat(states,'|',(select count(*) from DB_Order where ordercode='{code}')) from DB_Card where cardid={card.id}"));

            await CardLogin(b, card.code, card.password);
            var oid = Regex.Match(await Checkout(b, "1", car, 100, code), "order\\.aspx\\?oid=(\\d+)").Groups[1].Value;
            Assert.Equal("15|0.00|100.00", Scalar($"select concat(pay,'|',totalprice,'|',cardprice) from DB_Order where orderid={oid}"));
            Assert.Equal($"2|{card.id}", Scalar($"select concat(c.states,'|',a.CardId) from DB_Card c join tbOrderAccount a on a.CardId=c.cardid where a.OrderCode='{code}'"));
            Assert.Contains($"{card.code}|", await b.Get(Cn + "order_details.aspx?oid=" + oid));
        }

        [Fact]
        public async Task ProfessionAreaRefusesAnOrderWhoseCartCostsMoreThanTheCards()
        {
            var (area, type) = CardType(Unique("zone"));
            var zone = Product(Unique("zp"), 100, 0, $",proisnew2=1,ProfessionAreaTypeId={area}");
            var card = Card(type, 100);
            var b = new Browser();
            await CardLogin(b, card.code, card.password);
            await AddToCart(b, zone, 1);
            await AddToCart(b, zone, 2);
            var car = Scalar($"select carid from DB_Car where productid={zone} and temp='{card.code}'");

            // the pay page was opened while the cart held one piece: its total is the cards' value
            var code = Unique("ZC");
            Assert.Contains("购买失败", await Checkout(b, "1", car, 100, code));
            Assert.Equal("1|0", Scalar($"select concat(states,'|',(select count(*) from DB_Order where ordercode='{code}')) from DB_Card where cardid={card.id}"));
        }

        [Fact]
        public async Task ProfessionAreaAsksForTheCaptchaAgainWhenItsImageWasNeverLoaded()
        {
            var b = new Browser();
            await b.Get(Cn + "ProfessionArea.aspx?sid=2");
            await b.PostBack(new Dictionary<string, string> { ["txtCardCode"] = "1", ["txtPassword"] = "p", ["txtValidate"] = "1234" }, "txtSubmit");
            Assert.Contains("验证码不正确", b.Html);
        }

        [Fact]
        public async Task ProfessionAreaRefusesAWrongPasswordAndUsedUnopenedOrExpiredCards()
        {
            var (_, type) = CardType(Unique("exp"));
            var b = new Browser();
            var good = Card(type, 50);
            await CardLogin(b, good.code, "wrong");
            Assert.Contains("卡号或密码不正确", b.Html);

            foreach (var (card, message) in new[]
            {
                (Card(type, 50, states: 0), "该卡还未激活"),
                (Card(type, 50, states: 2), "该卡已被使用"),
                (Card(type, 50, zoneDays: -1), "该卡的专区有效时间已过,只能到礼品商城兑换商品"),
                (Card(type, 50, zoneDays: -2, mallDays: -1), "该卡已失效")
            })
            {
                await CardLogin(b, card.code, card.password);
                Assert.Contains(message, b.Html);
                Assert.DoesNotContain("您的礼品卡余额", b.Html);
            }
        }

        [Fact]
        public async Task ValidateCardShowsTheCardsTypeAreaBalanceAndValidityAndRefusesAWrongPassword()
        {
            var zone = Unique("vz");
            var (_, type) = CardType(zone);
            var card = Card(type, 200);
            var expired = Card(type, 50, zoneDays: -2, mallDays: -1);
            var b = new Browser();
            Task Check(string code, string password) => Captcha(b, "ValidateCard.aspx", c => new() { ["txtCardCode"] = code, ["txtPassword"] = password, ["txtValidate"] = c }, "txtSubmit");

            await Check(card.code, card.password);
            Assert.Contains($"卡片类别:{zone}卡;<br/>所属专区:{zone}区;<br/>卡内金额:200 ", b.Html);
            Assert.Contains($"礼品商城有效时间为：{DateTime.Today.AddDays(31):yyyy-MM-dd} 到 {DateTime.Today.AddDays(60):yyyy-MM-dd}", b.Html);
            Assert.Contains("该卡可以正常使用", b.Html);

            await Check(card.code, "wrong");
            Assert.Contains("<span id=\"lblMessage\">卡号或密码不正确！</span>", b.Html);

            await Check(expired.code, expired.password);
            Assert.Contains("该卡已失效", b.Html);
        }

        [Fact]
        public async Task MessagesPageStoresAGuestsMessageAndListsIt()
        {
            var type = Unique("type");
            var typeId = Insert($"insert into DB_Msgtype(msgtype) values('{type}')");
            var title = Unique("msg");
            var b = new Browser();
            await b.Get(Cn + "messages.aspx");
            Assert.Contains($"value=\"{typeId}\">{type}</option>", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["ddlMsgType"] = typeId.ToString(), ["title"] = title, ["content"] = "何时发货" }, "Button1");
            Assert.Contains("提交成功", b.Html);
            Assert.Equal($"{typeId}|0|何时发货", Scalar($"select concat(msgtypeid,'|',memberid,'|',content) from DB_Msg where title='{title}'"));

            await b.Get(Cn + "messages.aspx");
            Assert.Contains($"<b>{type}:</b></span>{title}", b.Html);
            Assert.DoesNotContain("action=del", b.Html);
        }

        [Fact]
        public async Task NewsListsTheArticlesOfItsCategoryOrShowsTheCategorysTextWhenItHasNone()
        {
            var cls = Unique("cls");
            var clsId = Insert($"insert into DB_Newsclass(parentid,classname,classcontent,languages) values(0,'{cls}','介绍',1)");
            var article = Unique("art");
            Insert($"insert into DB_News(typeid,newsname,visible,languages,updatetime) values({clsId},'{article}',1,1,now())");
            var empty = Insert($"insert into DB_Newsclass(parentid,classname,classcontent,languages) values(0,'{Unique("e")}','{cls}说明',1)");

            var b = new Browser();
            await b.Get(Cn + "news.aspx?tid=" + clsId);
            Assert.Contains($"<h3>{cls}</h3>", b.Html);
            Assert.Contains(article, b.Html);
            await b.Get(Cn + "news.aspx?tid=" + empty);
            Assert.Contains($"<span id=\"Label1\">{cls}说明</span>", b.Html);
        }

        [Fact]
        public async Task NewsLinksItsTitlesToTheArticlePage()
        {
            var cls = Unique("cls");
            var clsId = Insert($"insert into DB_Newsclass(parentid,classname,languages) values(0,'{cls}',1)");
            var title = Unique("art");
            var nid = Insert($"insert into DB_News(typeid,newsname,newscontent,author,visible,languages,updatetime) values({clsId},'{title}','<p>正文{title}</p>','编者',1,1,now())");

            var b = new Browser();
            await b.Get(Cn + "news.aspx?tid=" + clsId);
            Assert.Contains($"<a href='news_01.aspx?tid={clsId}&amp;nid={nid}'>{title}</a>", b.Html);
            await b.Get(Cn + $"news_01.aspx?tid={clsId}&nid={nid}");
            Assert.Contains($"<a href=\"news.aspx?tid={clsId}\">{cls}</a>", b.Html);
            Assert.Contains($"<h1>{title}</h1>", b.Html);
            Assert.Contains($"<p>正文{title}</p>", b.Html);
        }

        [Fact]
        public async Task CustomerServicePageShowsTheConfiguredAccountsOrMessage()
        {
            var old = new[] { "shopisflower", "shopqq", "shopmessage" }.Select(c => Scalar($"select ifnull({c},'') from DB_Shopconfig where shopid=1")).ToArray();
            try
            {
                Browser.Scalar("website", "update DB_Shopconfig set shopisflower=1,shopqq='10001|10002',shopmsn='',shopaliwan='',shopyahoo='',shopskype='' where shopid=1");
                var html = await new Browser().Get(Browser.WebSite + "/div.aspx");
                Assert.Contains("Uin=10001", html);
                Assert.Contains("Uin=10002", html);
                Browser.Scalar("website", "update DB_Shopconfig set shopisflower=2,shopmessage='客服电话 123' where shopid=1");
                Assert.Contains("客服电话 123", await new Browser().Get(Browser.WebSite + "/div.aspx"));
            }
            finally
            {
                Browser.Scalar("website", $"update DB_Shopconfig set shopisflower='{old[0]}',shopqq='{old[1]}',shopmessage='{old[2]}' where shopid=1");
            }
        }

        [Fact]
        public async Task PicturePageAndForgetPasswordShellOpen()
        {
            var b = new Browser();
            await b.Get(Cn + "pic1.aspx");
            Assert.Contains("id=\"Image1\"", b.Html);
            Assert.Contains("name=\"Button2\"", b.Html);
            await b.Get(Cn + "forget1.aspx");
            Assert.Contains("href=\"login.aspx\"", b.Html);
        }
    }
}
