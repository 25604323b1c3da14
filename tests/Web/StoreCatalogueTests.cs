using static ShopTests.Web.Store;

namespace ShopTests.Web
{
    /// <summary>The storefront as a visitor browses it: home, channel, lists, search, goods, articles, jobs.</summary>
    public class StoreCatalogueTests
    {
        [Fact]
        public async Task HomeListsNewGoodsCategoriesAndLinksAndKeepsTheLicenceNotice()
        {
            var name = Unique("新品");
            var (identity, _) = Category(Unique("首页类"));
            var (sub, _) = Category(Unique("子类"), Scalar($"select id from tb_category where categoryIdentity={identity}").ToString());
            Goods(name, 99, sub, "isNew=1");
            var link = Unique("友链");
            Insert($"insert into tb_frendLink(linkName,linkUrl,linkLogo) values('{link}','http://example.com','/cn/frend_link_logo/x.jpg')");
            var b = new Browser();
            await b.Get(Cn + "index.html");
            Assert.Contains("非正版授权网站", b.Html);
            Assert.Contains($"title=\"{name}\"", b.Html);
            Assert.Contains($"goods_list.html?cid={sub}\"", b.Html);
            Assert.Contains($"alt=\"{link}\"", b.Html);
        }

        [Fact]
        public async Task ChannelShowsItsSubcategoriesAndNewGoods()
        {
            var (identity, id) = Category(Unique("频道"));
            var (sub, _) = Category(Unique("子类"), id);
            var name = Unique("频道新品");
            Goods(name, 50, sub, "isNew=1");
            var b = new Browser();
            await b.Get(Cn + "channel.html?cid=" + id);
            Assert.Contains($"goods_list.html?cid={sub}\"", b.Html);
            Assert.Contains($"goods_list.html?cid={identity}\">全部分类", b.Html);
            Assert.Contains($"title=\"{name}\"", b.Html);
        }

        [Fact]
        public async Task GoodsListNarrowsByBrandPriceKeywordAndPages()
        {
            var (cid, _) = Category(Unique("列表"));
            var brand = Insert($"insert into tb_brand(brandName) values('{Unique("品牌")}')");
            var cheap = Unique("便宜");
            var dear = Unique("贵的");
            Insert($"insert into tb_categoryBrand(category,brand) values({cid},{brand})");
            Goods(cheap, 50, cid, $"brand={brand}");
            Goods(dear, 500, cid);
            var list = Cn + "goods_list.html?cid=" + cid;
            var b = new Browser();
            await b.Get(Cn + "help_center/goods_list.html?cid=" + cid);
            Assert.Equal(list, b.Url);
            Assert.Contains(cheap, b.Html);
            Assert.Contains(dear, b.Html);
            Assert.Contains($"bid={brand}", b.Html);
            await b.Get(list + "&bid=" + brand);
            Assert.Contains(cheap, b.Html);
            Assert.DoesNotContain(dear, b.Html);
            await b.Get(list + "&price=100-1000");
            Assert.DoesNotContain(cheap, b.Html);
            Assert.Contains(dear, b.Html);
            await b.Get(Cn + "goods_list.html?kw=" + Uri.EscapeDataString(dear) + "&minDate=2000-01-01&maxDate=2999-12-31");
            Assert.Contains(dear, b.Html);
            Assert.DoesNotContain(cheap, b.Html);
            Assert.Equal(1L, Scalar($"select count(*) from tb_keyWords where keyWord='{dear}'"));
            await b.Get(Cn + "goods_list.html?kw=" + Uri.EscapeDataString(dear) + "&minDate=2000-01-01&maxDate=2000-12-31");
            Assert.DoesNotContain($"title=\"{dear}\"", b.Html);

            Browser.Scalar("web", $"insert into tb_goods(goodsName,isShelves) select concat('{cheap}-',seq),1 from seq_1_to_32;"
                + $"insert into tb_goodsEntitys(goods,salePrice) select id,1 from tb_goods where goodsName like '{cheap}-%';"
                + $"insert into tb_goodsCategory(goods,category) select id,{cid} from tb_goods where goodsName like '{cheap}-%'");
            await b.Get(list + "&sort=2");
            Assert.Contains("总记录数：<strong>34</strong>共2页", b.Html);
            Assert.DoesNotContain($"title=\"{dear}\"", b.Html);
            await b.Get(list + "&sort=2&p=2");
            Assert.Contains($"title=\"{dear}\"", b.Html);
        }

        [Fact]
        public async Task ASearchedKeywordIsListedAsTypedInHotSearchAndTheAdminList()
        {
            var kw = Unique("T恤<XL>&");
            var b = new Browser();
            await b.Get(Cn + "goods_list.html?kw=" + Uri.EscapeDataString(kw));
            var shown = kw.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
            try
            {
                Scalar($"update tb_keyWords set clickCount=1000000000 where keyWord='{kw}'");
                await b.Get(Cn + "index.html");
                Assert.Contains($"class=\"red\">{shown}</a>", b.Html);
                var admin = new Browser();
                await admin.AdminLogin();
                await admin.Get(Browser.Web + "/backstage/key_words_list.aspx");
                Assert.Contains($"<td>{shown}</td>", admin.Html);
            }
            finally
            {
                Scalar($"delete from tb_keyWords where keyWord='{kw}'");
            }
        }

        [Fact]
        public async Task AdvancedSearchOffersCategoriesAndBrandsForTheList()
        {
            var category = Unique("搜索类");
            var (cid, _) = Category(category);
            var brand = Unique("搜索品牌");
            var bid = Insert($"insert into tb_brand(brandName) values('{brand}')");
            var b = new Browser();
            await b.Get(Cn + "advanced_search.html");
            Assert.Contains($"<option value=\"{cid}\">{category}</option>", b.Html);
            Assert.Contains($"<option value=\"{bid}\">{brand}</option>", b.Html);
            Assert.Contains("action=\"goods_list.html\" method=\"get\"", b.Html);
        }

        [Fact]
        public async Task PromotionListShowsOnlyPromotedGoodsOfTheCategory()
        {
            var (cid, id) = Category(Unique("促销类"));
            var promoted = Unique("促销");
            var plain = Unique("原价");
            Goods(promoted, 30, cid, "isPromote=1");
            Goods(plain, 30, cid);
            var b = new Browser();
            await b.Get(Cn + "promotion_goods_list.html?cid=" + id);
            Assert.Contains($"title=\"{promoted}\"", b.Html);
            Assert.DoesNotContain(plain, b.Html);
        }

        [Fact]
        public async Task GoodsPageShowsItsEntityPriceStockAndFreight()
        {
            var template = Freight(Unique("快递"), "0", 8, 2);
            var name = Unique("商品");
            var (goods, entity) = Goods(name, 12.5m, 0, $"freightTemplate={template},goodsRemark='<p>介绍{name}</p>'", 7);
            var b = new Browser();
            await b.Get(Cn + "goods.html?id=" + goods);
            Assert.Contains($"<h1>{name}</h1>", b.Html);
            Assert.Contains("会员价：<strong>￥12.50</strong> <del>市场价：￥22.50</del>", b.Html);
            Assert.Contains("库存<span id=\"spInventory\">7</span>件", b.Html);
            Assert.Contains($"id=\"hdGoodsEntitys\" type=\"hidden\" value=\"{entity}\"", b.Html);
            Assert.Contains(":8.0元</span>", b.Html);
            Assert.Contains($"介绍{name}", b.Html);
        }

        [Fact]
        public async Task HelpNewsJobPagesAndTheFooterShowTheirRows()
        {
            var helpType = ArticleType("帮助中心", Unique("帮助类"));
            var help = Unique("帮助文章");
            var helpId = Insert($"insert into tb_article(articleTilte,articleType,articleContent) values('{help}',{helpType.identity},'正文')");
            var newsType = ArticleType("资讯中心", Unique("资讯类"));
            var news = Unique("新闻");
            var newsId = Insert($"insert into tb_article(articleTilte,articleType,articleContent,author) values('{news}',{newsType.identity},'新闻正文{news}','作者')");
            var guide = Unique("新手");
            var guideId = Insert($"insert into tb_article(articleTilte,articleType) values('{guide}',{ArticleType("帮助中心", "新手指南").identity})");
            var job = Unique("职位");
            Insert($"insert into tb_recruitment(jobTitle,workAddress,recruitmentCount,startDate,endDate,skill) values('{job}','上海',2,'2026-01-01','2026-12-31','C#')");
            var b = new Browser();
            await b.Get(Cn + "help_center/help_list.html");
            Assert.Contains($"<a href=\"help_detail.html?id={helpId}\">{help}</a>", b.Html);
            Assert.Contains($"<dt>新手指南</dt>\n<dd><a href=\"/cn/help_center/help_detail.html?id={guideId}\">{guide}</a></dd>", b.Html);
            await b.Get(Cn + "news_center/news_list.html?at=" + newsType.id);
            Assert.Contains($"<a href=\"news_detail.html?id={newsId}\">{news}</a>", b.Html);
            await b.Get(Cn + "news_center/news_detail.html?id=" + newsId);
            Assert.Contains($"<h1>{news}</h1>", b.Html);
            Assert.Contains("新闻正文" + news, b.Html);
            await b.Get(Cn + "recruitment/recruitment_list.html");
            Assert.Contains($"<strong>{job}</strong>", b.Html);
        }

        [Fact]
        public async Task JobApplicationIsStored()
        {
            var job = Unique("职位");
            var id = Insert($"insert into tb_recruitment(jobTitle,startDate,endDate) values('{job}','2026-01-01','2026-12-31')");
            var b = new Browser();
            await b.Get(Cn + "recruitment/applyingfora_job.html?id=" + id);
            Assert.Contains($"应聘职位：{job}", b.Html);
            Assert.Contains($"id=\"hdRecruitment\" type=\"hidden\" value=\"{id}\"", b.Html);
            var name = Unique("应聘者");
            Assert.Equal("1", await b.PostFields(Cn + "recruitment/applyingfora_job1.ashx", new Dictionary<string, string>
            {
                ["id"] = id.ToString(), ["name"] = name, ["age"] = "28", ["sex"] = "0", ["account"] = "江苏", ["degree"] = "本科",
                ["professiona"] = "计算机", ["telephone"] = "123", ["email"] = "a@example.com", ["workExperience"] = "五年", ["remark"] = ""
            }));
            Assert.Equal(id, Convert.ToInt32(Scalar($"select recruitment from tb_applyingforaJob where name='{name}' and age=28 and sex=0 and degree='本科'")));
        }

        [Fact]
        public async Task FreightWayListsTheRegionsWaysBeforeTheNationwideOnes()
        {
            var local = Unique("同城");
            var national = Unique("全国");
            var template = Freight(local, "广东,广州", 5, 1);
            AddFreightWay(template, national, "0", 12, 3);
            var b = new Browser();
            var fields = new Dictionary<string, string> { ["fid"] = template.ToString(), ["rn"] = "广东" };
            Assert.Equal($"<span>{local}:5.0元</span><span>{national}:12.0元</span>", await b.PostFields(Cn + "freight_way.ashx", fields));
            fields["rn"] = "北京";
            Assert.Equal($"<span>{national}:12.0元</span>", await b.PostFields(Cn + "freight_way.ashx", fields));
        }

        [Fact]
        public async Task HelpDetailShowsTheArticle()
        {
            var help = Unique("帮助文章");
            var id = Insert($"insert into tb_article(articleTilte,articleType,articleContent) values('{help}',{ArticleType("帮助中心", "新手指南").identity},'正文{help}')");
            var b = new Browser();
            await b.Get(Cn + "help_center/help_detail.html?id=" + id);
            Assert.Contains($"<h1>{help}</h1>", b.Html);
            Assert.Contains("正文" + help, b.Html);
        }
    }
}
