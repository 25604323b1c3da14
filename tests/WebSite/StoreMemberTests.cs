using System.Text;
using System.Text.RegularExpressions;
using static ShopTests.WebSite.GiftStore;

namespace ShopTests.WebSite
{
    /// <summary>A member of the gift-card storefront: signing in and out, the member's pages, the password
    /// reminder, member goods and paying from the member's gift cards.</summary>
    public class StoreMemberTests
    {
        [Fact]
        public async Task LoginRefusesAWrongPasswordShowsTheMembersDetailsAndLogoutForgetsTheMember()
        {
            var login = Unique("m");
            Member(login, "pw1");
            var b = new Browser();
            Assert.Contains("请先登录后", await b.Get(Cn + "login.aspx?msg=1"));
            await MemberLogin(b, login, "bad");
            Assert.Contains("用户名或密码输入有误", b.Html);
            Assert.Equal("index.aspx", ScriptTarget(await b.Get(Cn + "userinfo.aspx")));

            await MemberLogin(b, login, "pw1");
            Assert.Equal("userinfo.aspx", ScriptTarget(b.Html));
            await b.Get(Cn + "userinfo.aspx");
            Assert.Contains($" 　{login}</td>", b.Html);
            Assert.Contains($" 　名{login}</td>", b.Html);
            Assert.Contains($" 　{login}@example.com</td>", b.Html);

            Assert.Equal("index.aspx", ScriptTarget(await b.Get(Cn + "logout.aspx")));
            Assert.Equal("index.aspx", ScriptTarget(await b.Get(Cn + "userinfo.aspx")));
        }

        [Fact]
        public async Task ScorePageShowsTheMembersPointsAndTheirHistory()
        {
            var login = Unique("s");
            var id = Member(login, "pw");
            Browser.Scalar("website", $"update DB_Member set score1=120,score2=30,score3=5 where memberid={id}");
            var item = Unique("score");
            Insert($"insert into DB_Score(memberid,scorename,scoreprice,content,updatetime,scoretype) values({id},'{item}','+20','购物',now(),1)");
            Insert($"insert into DB_Score(memberid,scorename,scoreprice,content,updatetime,scoretype) values({id + 100000},'{item}x','+9','',now(),0)");
            var b = new Browser();
            Assert.Equal("index.aspx", ScriptTarget(await b.Get(Cn + "score.aspx")));

            await MemberLogin(b, login, "pw");
            await b.Get(Cn + "score.aspx");
            Assert.Contains("积分：120 / 30 / 5", b.Html);
            Assert.Contains($">{item}</td>", b.Html);
            Assert.Contains("<span class='text_red'>+20</span>", b.Html);
            Assert.DoesNotContain($"{item}x", b.Html);
        }

        [Fact]
        public async Task OrderListShowsTheMembersOrdersAndFindsAnOrderByItsCode()
        {
            var login = Unique("o");
            var id = Member(login, "pw");
            var mine = Unique("MO");
            var other = Unique("XO");
            var oid = Insert($"insert into DB_Order(ordercode,memberid,pay,ship,states,cname,ordertime,SendCompany,SendCode,totalprice,cardprice,scoreprice,cardid) values('{mine}',{id},'6',0,2,'甲',now(),'顺丰','SF1',10,0,0,0)");
            Insert($"insert into DB_Order(ordercode,memberid,pay,ship,states,cname,ordertime,totalprice,cardprice,scoreprice,cardid) values('{other}',{id + 100000},'6',0,0,'乙',now(),10,0,0,0)");
            var b = new Browser();
            await MemberLogin(b, login, "pw");
            await b.Get(Cn + "orderlist.aspx");
            Assert.Contains($"order_details.aspx?oid={oid}' target=_blank>{mine}</a>", b.Html);
            Assert.Contains("已发货", b.Html);
            Assert.Contains("顺丰", b.Html);
            Assert.DoesNotContain(other, b.Html);
            Assert.Contains("<span id=\"states\">已发货</span>", await b.Get(Cn + "order_details.aspx?oid=" + oid));

            var guest = new Browser();
            await guest.PostFields(Cn + "orderlist.aspx", new Dictionary<string, string> { ["orderkey"] = other });
            Assert.Contains($">{other}</a>", guest.Html);
            Assert.Contains("新订单", guest.Html);
            Assert.DoesNotContain(mine, guest.Html);
            Assert.DoesNotContain(mine, await guest.Get(Cn + "order_details.aspx?oid=" + oid));
            Assert.DoesNotContain(mine, await guest.Get(Cn + "order.aspx?oid=" + oid));
        }

        [Fact]
        public async Task MessagesPageShowsAMemberOnlyTheirOwnMessages()
        {
            var login = Unique("g");
            var id = Member(login, "pw");
            var type = Insert($"insert into DB_Msgtype(msgtype) values('{Unique("t")}')");
            var mine = Unique("mine");
            var other = Unique("other");
            var msg = Insert($"insert into DB_Msg(msgtypeid,memberid,title,content,updatetime,replay) values({type},{id},'{mine}','问',now(),'已回复')");
            Insert($"insert into DB_Msg(msgtypeid,memberid,title,content,updatetime) values({type},0,'{other}','问',now())");
            var b = new Browser();
            await MemberLogin(b, login, "pw");
            await b.Get(Cn + "messages.aspx");
            Assert.Contains(mine, b.Html);
            Assert.Contains("<strong>回复</strong>：已回复", b.Html);
            Assert.Contains($"messages.aspx?action=del&msgid={msg}", b.Html);
            Assert.DoesNotContain(other, b.Html);

            var title = Unique("new");
            await b.PostBack(new Dictionary<string, string> { ["ddlMsgType"] = type.ToString(), ["title"] = title, ["content"] = "再问" }, "Button1");
            Assert.Equal(id.ToString(), Scalar($"select memberid from DB_Msg where title='{title}'"));
        }

        [Fact]
        public async Task MessagesPageDeletesOnlyTheMembersOwnMessage()
        {
            var login = Unique("g");
            var id = Member(login, "pw");
            var type = Insert($"insert into DB_Msgtype(msgtype) values('{Unique("t")}')");
            var mine = Insert($"insert into DB_Msg(msgtypeid,memberid,title,content,updatetime) values({type},{id},'{Unique("mine")}','问',now())");
            var other = Insert($"insert into DB_Msg(msgtypeid,memberid,title,content,updatetime) values({type},0,'{Unique("other")}','问',now())");
            var b = new Browser();
            await MemberLogin(b, login, "pw");
            await b.Get(Cn + $"messages.aspx?action=del&msgid={mine}");
            await b.Get(Cn + $"messages.aspx?action=del&msgid={other}");
            Assert.Equal("0|1", Scalar($"select concat(sum(msgid={mine}),'|',sum(msgid={other})) from DB_Msg where msgid in ({mine},{other})"));
        }

        [Fact]
        public async Task LoginAsksForTheCaptchaAgainWhenItsImageWasNeverLoaded()
        {
            var b = new Browser();
            await b.Get(Cn + "login.aspx");
            await b.PostBack(new Dictionary<string, string> { ["luser"] = Unique("g"), ["lpas"] = "pw", ["lvalidate"] = "1234" });
            Assert.Contains("验证码不正确", b.Html);
        }

        [Fact]
        public async Task ForgottenPasswordRefusesAnUnknownNameAndMailsANewOneThatLogsIn()
        {
            var login = Unique("f");
            Member(login, "pw");
            var b = new Browser();
            await b.Get(Cn + "forget.aspx");
            await b.PostBack(new Dictionary<string, string> { ["usernamea"] = Unique("nobody") }, "btnContinue");
            Assert.Contains("该用户名不存在", b.Html);

            await b.Get(Cn + "forget.aspx");
            await b.PostBack(new Dictionary<string, string> { ["usernamea"] = login }, "btnContinue");
            Assert.Contains("新密码已寄到您的电子邮件", b.Html);
            var mail = File.ReadAllText(Path.Combine(Browser.WebSiteRoot(), "..", "..", ".data", "mail.log"));
            var body = Regex.Match(mail, $"To: {login}@example.com'.*?b''\\s+b'([^']*)'", RegexOptions.Singleline).Groups[1].Value;
            var password = Encoding.UTF8.GetString(Convert.FromBase64String(body)).Split('：')[1];
            await MemberLogin(b, login, password);
            Assert.Equal("userinfo.aspx", ScriptTarget(b.Html));
        }

        [Fact]
        public async Task MemberGoodsNeedASignedInMemberWhoPaysFromUnexpiredCardsWithTenAddedUnder100()
        {
            var login = Unique("mc");
            var id = Member(login, "pw");
            var goods = Product(Unique("mg"), 50, 0, ",proisnew4=1");
            Assert.Contains($"login.aspx?msg=1&pid={goods}", await AddToCart(new Browser(), goods, 1));

            var (_, type) = CardType(Unique("mt"));
            var small = Card(type, 40);
            var expired = Card(type, 100, zoneDays: -2, mallDays: -1);
            Insert($"insert into tbMemberAccount(MemberId,CardId) values({id},{small.id}),({id},{expired.id})");
            var b = new Browser();
            await MemberLogin(b, login, "pw");
            Assert.Contains("hotpro.aspx?sid=4", await AddToCart(b, Product(Unique("plain"), 5, 0), 1));
            Assert.Contains("account.aspx?type=2", await AddToCart(b, goods, 1));
            var car = Scalar($"select carid from DB_Car where productid={goods} and temp='{id}'");

            var code = Unique("MC");
            Assert.Contains("余额不足", await Checkout(b, "2", car, 50, code));
            Assert.Equal("0", Scalar($"select count(*) from DB_Order where ordercode='{code}'"));
            Assert.Equal("1|1", Scalar($"select group_concat(states order by cardid separator '|') from DB_Card where cardid in ({small.id},{expired.id})"));

            var more = Card(type, 30);
            Insert($"insert into tbMemberAccount(MemberId,CardId) values({id},{more.id})");
            var oid = Regex.Match(await Checkout(b, "2", car, 50, code), "order\\.aspx\\?oid=(\\d+)").Groups[1].Value;
            Assert.Equal($"15|60.00|0.00|{id}", Scalar($"select concat(pay,'|',cardprice,'|',totalprice,'|',memberid) from DB_Order where orderid={oid}"));
            Assert.Equal("2|1|2", Scalar($"select group_concat(states order by cardid separator '|') from DB_Card where cardid in ({small.id},{expired.id},{more.id})"));
        }

        [Fact]
        public async Task MemberIsChargedTheCartsTotalWhenASecondPieceWasAddedAfterThePayPageOpened()
        {
            var login = Unique("mc");
            var id = Member(login, "pw");
            var goods = Product(Unique("mg"), 50, 0, ",proisnew4=1");
            var (_, type) = CardType(Unique("mt"));
            var first = Card(type, 60);
            var second = Card(type, 60);
            Insert($"insert into tbMemberAccount(MemberId,CardId) values({id},{first.id}),({id},{second.id})");
            var b = new Browser();
            await MemberLogin(b, login, "pw");
            await AddToCart(b, goods, 1);
            await AddToCart(b, goods, 2);
            var car = Scalar($"select carid from DB_Car where productid={goods} and temp='{id}'");

            var oid = Regex.Match(await Checkout(b, "2", car, 50, Unique("MC")), "order\\.aspx\\?oid=(\\d+)").Groups[1].Value;
            Assert.Equal("100.00", Scalar($"select cardprice from DB_Order where orderid={oid}"));
            Assert.Equal("2|2", Scalar($"select group_concat(states order by cardid separator '|') from DB_Card where cardid in ({first.id},{second.id})"));
        }
    }
}
