using static ShopTests.Web.Store;

namespace ShopTests.Web
{
    /// <summary>A shopper registers, logs in and leaves messages, comments, favourites; the captcha guards the forms.</summary>
    public class StoreMemberTests
    {
        [Fact]
        public async Task RegisteringStoresTheUserAndLogsHimIn()
        {
            var b = new Browser();
            await b.Get(Cn + "register.html");
            Assert.Contains("src=\"/code.aspx?r=register\"", b.Html);
            var name = Unique("reg");
            var fields = new Dictionary<string, string> { ["userName"] = name, ["userPwd"] = "pwd456", ["email"] = name + "@example.com", ["code"] = "x" };
            await b.ReadCaptcha(Browser.Web + "/code.aspx?r=register");
            Assert.Equal("0", await b.PostFields(Cn + "register.ashx", fields));
            var answer = await PostWithCaptcha(b, Browser.Web + "/code.aspx?r=register", Cn + "register.ashx", fields, a => a.Length > 1);
            Assert.Contains($"<span class=\"red\">{name}</span>", answer);
            Assert.Equal(name + "@example.com", Scalar($"select email from tb_user where userName='{name}' and userPwd=upper(md5('pwd456'))"));
            Assert.Equal("1", await b.PostFields(Browser.Web + "/detection_session.ashx", new Dictionary<string, string>()));
            Assert.Equal("1", await PostWithCaptcha(new Browser(), Browser.Web + "/code.aspx?r=register", Cn + "register.ashx", fields, a => a == "1"));
        }

        [Fact]
        public async Task LoginRefusesAWrongCaptchaOrPasswordAndOpensTheWallsReturnPage()
        {
            var name = Unique("log");
            Browser.NewMember(name, "right");
            var b = new Browser();
            await b.Get(Cn + "web_login.html?ru=/cn/order_info.html");
            Assert.Contains("src=\"/code.aspx?ml=login\"", b.Html);
            var fields = new Dictionary<string, string> { ["userName"] = name, ["userPwd"] = "right", ["code"] = "x" };
            await b.ReadCaptcha(Browser.Web + "/code.aspx?ml=login");
            Assert.Equal("0", await b.PostFields(Cn + "login.ashx", fields));
            fields["userPwd"] = "wrong";
            Assert.Equal("2", await PostWithCaptcha(b, Browser.Web + "/code.aspx?ml=login", Cn + "login.ashx", fields, a => a == "2"));
            fields["userName"] = Unique("nobody");
            Assert.Equal("1", await PostWithCaptcha(b, Browser.Web + "/code.aspx?ml=login", Cn + "login.ashx", fields, a => a == "1"));
            Assert.Equal("0", await b.PostFields(Browser.Web + "/detection_session.ashx", new Dictionary<string, string>()));
            await b.LoginMember(name, "right");
            Assert.Equal("1", await b.PostFields(Browser.Web + "/detection_session.ashx", new Dictionary<string, string>()));
            await b.Get(Cn + "index.html");
            Assert.Contains($"<span class=\"red\">{name}</span>", b.Html);
        }

        [Fact]
        public async Task LoginWithoutACaptchaImageIsRefusedAndEachTryNeedsANewCaptcha()
        {
            var name = Unique("张&三");
            Browser.NewMember(name, "right");
            var fields = new Dictionary<string, string> { ["userName"] = name, ["userPwd"] = "right", ["code"] = "1234" };
            Assert.Equal("0", await new Browser().PostFields(Cn + "login.ashx", fields));
            var b = new Browser();
            fields["userPwd"] = "wrong";
            Assert.Equal("2", await PostWithCaptcha(b, Browser.Web + "/code.aspx?ml=login", Cn + "login.ashx", fields, a => a == "2"));
            fields["userPwd"] = "right";
            Assert.Equal("0", await b.PostFields(Cn + "login.ashx", fields));
            Assert.Equal("0", await b.PostFields(Browser.Web + "/detection_session.ashx", new Dictionary<string, string>()));
            var shown = $"<span class=\"red\">{name.Replace("&", "&amp;")}</span>";
            Assert.Contains(shown, await PostWithCaptcha(b, Browser.Web + "/code.aspx?ml=login", Cn + "login.ashx", fields, a => a.Length > 1));
            await b.Get(Cn + "index.html");
            Assert.Contains(shown, b.Html);
        }

        [Fact]
        public async Task OnlineMessageIsStoredWithTheRightCaptchaOnly()
        {
            var b = new Browser();
            var title = Unique("留言");
            var fields = new Dictionary<string, string> { ["title"] = title, ["content"] = "内容", ["contact"] = "电话", ["code"] = "x" };
            await b.ReadCaptcha(Browser.Web + "/code.aspx?om=message");
            Assert.Equal("0", await b.PostFields(Cn + "online_message1.ashx", fields));
            Assert.Equal("1", await PostWithCaptcha(b, Browser.Web + "/code.aspx?om=message", Cn + "online_message1.ashx", fields, a => a == "1"));
            Assert.Equal("游客", Scalar($"select messageUser from tb_onlineMessage where title='{title}' and content='内容' and contact='电话'"));
        }

        [Fact]
        public async Task GoodsCommentIsStoredForAMemberWithTheRightCaptcha()
        {
            var (goods, entity) = Goods(Unique("评价"), 20);
            var (other, _) = Goods(Unique("评价"), 20);
            var fields = new Dictionary<string, string> { ["id"] = goods.ToString(), ["content"] = Unique("好评"), ["contact"] = "qq", ["code"] = "x" };
            Assert.Equal("0", await new Browser().PostFields(Browser.Web + "/goods_comment.ashx", fields));
            var (b, user, name) = await Member();
            var orderNo = Unique("C");
            Insert($"insert into tb_orderGoodsEntitys(orderNo,goodsEntitys,price,amount) values('{orderNo}',{entity},20,1)");
            await b.Get(Cn + "goods_comment.html?orderNo=" + orderNo);
            Assert.Contains($"id=\"hdGoods\" type=\"hidden\" value=\"{goods}\"", b.Html);
            Assert.Contains("src=\"/code.aspx?t=comment\"", b.Html);
            await b.ReadCaptcha(Browser.Web + "/code.aspx?t=comment");
            Assert.Equal("1", await b.PostFields(Browser.Web + "/goods_comment.ashx", fields));
            var answer = await PostWithCaptcha(b, Browser.Web + "/code.aspx?t=comment", Browser.Web + "/goods_comment.ashx", fields, a => a.Length > 1);
            Assert.Contains($"<h5>{name} ", answer);
            Assert.Contains($"<p>{fields["content"]}</p>", answer);
            fields["id"] = goods + "," + other;
            fields["content"] = Unique("两件");
            Assert.Equal("3", await PostWithCaptcha(b, Browser.Web + "/code.aspx?t=comment", Browser.Web + "/goods_comment.ashx", fields, a => a == "3"));
            Assert.Equal(2L, Scalar($"select count(*) from tb_goodsComment where user={user} and content='{fields["content"]}' and goods in ({goods},{other})"));
        }

        [Fact]
        public async Task GoodsCommentIsShownAsTypedInTheAnswerAndOnTheGoodsPage()
        {
            var (goods, _) = Goods(Unique("评价"), 20);
            var (b, _, name) = await Member();
            var content = Unique("尺码<XL>&合身");
            var fields = new Dictionary<string, string> { ["id"] = goods.ToString(), ["content"] = content, ["contact"] = "qq" };
            var answer = await PostWithCaptcha(b, Browser.Web + "/code.aspx?t=comment", Browser.Web + "/goods_comment.ashx", fields, a => a.Length > 1);
            var shown = "<p>" + content.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;") + "</p>";
            Assert.Contains(shown, answer);
            await b.Get(Cn + "goods.html?id=" + goods);
            Assert.Contains($"<h5>{name} ", b.Html);
            Assert.Contains(shown, b.Html);
        }

        [Fact]
        public async Task FavouriteIsStoredOnceForAMember()
        {
            var (goods, _) = Goods(Unique("收藏"), 20);
            var fields = new Dictionary<string, string> { ["id"] = goods.ToString() };
            Assert.Equal("0", await new Browser().PostFields(Browser.Web + "/goods_favorites.ashx", fields));
            var (b, user, _) = await Member();
            Assert.Equal("2", await b.PostFields(Browser.Web + "/goods_favorites.ashx", fields));
            Assert.Equal("1", await b.PostFields(Browser.Web + "/goods_favorites.ashx", fields));
            Assert.Equal(1L, Scalar($"select count(*) from tb_favorites where user={user} and goods={goods}"));
        }

        [Fact]
        public async Task PointsExchangeListsItsGoodsAndAsksAVisitorToLogIn()
        {
            var gift = Unique("积分礼品");
            var id = Insert($"insert into tb_pointsFor(name,image,exchangePoints) values('{gift}','/cn/x.jpg',300)");
            var visitor = new Browser();
            await visitor.Get(Cn + "points_for_list.html");
            Assert.Contains($"onclick=\"pointsFor('{id}','300');\"", visitor.Html);
            Assert.Contains($"{gift}</a></h6>", visitor.Html);
            var fields = new Dictionary<string, string> { ["id"] = id.ToString() };
            Assert.Equal("0", await visitor.PostFields(Cn + "points_for.ashx", fields));
            var (b, user, _) = await Member();
            Assert.Equal(id.ToString(), await b.PostFields(Cn + "points_for.ashx", fields));
            var orderNo = Unique("P");
            Insert($"insert into tb_pointsForOrder(orderNo,orderUser,orderIntegral,goodsEntitys) values('{orderNo}',{user},300,{id})");
            await b.Get(Cn + "points_for_result.html?orderNo=" + orderNo + "&pay_bank=points");
            Assert.Contains("<td><strong>300</strong></td>", b.Html);
            Assert.Contains("value=\"立即兑换\"", b.Html);
        }

        [Fact]
        public async Task OnlineMessagePageOffersTheFormWithItsCaptcha()
        {
            var b = new Browser();
            await b.Get(Cn + "online_message.html");
            Assert.Contains("src=\"/code.aspx?om=message\"", b.Html);
            Assert.Contains("onlineMessage();", b.Html);
            var title = Unique("留言");
            var fields = new Dictionary<string, string> { ["title"] = title, ["content"] = "内容", ["contact"] = "电话" };
            Assert.Equal("1", await PostWithCaptcha(b, Browser.Web + "/code.aspx?om=message", Cn + "online_message1.ashx", fields, a => a == "1"));
        }

        [Fact]
        public async Task UserExitEndsTheMembersSessionAndReturnsHome()
        {
            var (b, _, _) = await Member();
            await b.Get(Cn + "user_exit.ashx");
            Assert.EndsWith("/cn/index.html", b.Url);
            Assert.Equal("0", await b.PostFields(Browser.Web + "/detection_session.ashx", new Dictionary<string, string>()));
        }
    }
}
