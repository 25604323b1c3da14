using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using static ShopTests.WebSite.AdminForms;
using static ShopTests.WebSite.GiftStore;

namespace ShopTests.WebSite
{
    /// <summary>The gift-card admin's /admin/member/ pages: members and their cards, addresses and points, messages,
    /// ranks with their member prices, account credits, and the rights that the admin pages check.</summary>
    public class AdminMemberTests
    {
        private const string Members = Admin + "member/";

        [Fact]
        public async Task MemberIsAddedOnceFoundByCardOrPhoneAndSoftDeleted()
        {
            var u = Unique("ma");
            var b = await SignedIn();
            var form = new Dictionary<string, string> { ["memberlogin"] = u, ["email"] = u + "@example.com", ["membername"] = "名" + u, ["password"] = "", ["tel1"] = u };
            await b.Get(Members + "member_add.aspx");
            await b.PostBack(Click("ImageButton1", form));
            Assert.Contains("会员名称、邮件地址、登录密码不能为空！", b.Html);
            form["password"] = "secret";
            await b.Get(Members + "member_add.aspx");
            await b.PostBack(Click("ImageButton1", form));
            Assert.Contains("添加成功！", b.Html);
            await b.Get(Members + "member_add.aspx");
            await b.PostBack(Click("ImageButton1", form));
            Assert.Contains("该会员名称已存在", b.Html);
            var id = Sql($"select memberid from DB_Member where memberlogin='{u}'");
            Assert.Equal($"{Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("secret")))} 1 {u}", Sql($"select concat_ws(' ',memberpwd,state,tel1) from DB_Member where memberid={id}"));

            var (_, type) = CardType(u);
            var card = Card(type, 100);
            Sql($"insert into tbMemberAccount(MemberId,CardId) values({id},{card.id}); insert into DB_Memberadd(memberid,cname,address,post) values({id},'收{u}','址{u}','519000');"
                + $"insert into DB_Score(memberid,scorename,scoreprice,updatetime,scoretype) values({id},'赠{u}','+7',now(),0); update DB_Member set score1=7 where memberid={id}");
            await b.Get(Members + "member.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["memberlogin"] = "", ["cardCode"] = card.code, ["telPhone"] = "" }));
            Assert.Contains($">{u}</td><td>名{u}</td>", b.Html);
            Assert.Contains($"<td>{card.code}|</td>", b.Html);
            Assert.Contains($"<td>收{u}</td><td style=\"width:180px;\">址{u}</td><td>519000</td>", await b.Get(Members + $"users_address.aspx?mid={id}"));
            await b.Get(Members + $"account_log.aspx?mid={id}");
            Assert.Contains($"<strong>当前会员：</strong>{u} <strong>总积分：</strong>7点", b.Html);
            Assert.Contains($">赠{u}</td><td>+7</td>", b.Html);

            await b.Get(Members + "member.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["memberlogin"] = "", ["cardCode"] = "", ["telPhone"] = u }));
            await b.PostBack(Click("ImageButton2", new() { [InRow(b.Html, $">{u}</td>", "CheckBox1")] = "on" }));
            Assert.Equal("2", Sql($"select flag from DB_Member where memberid={id}"));
            await b.Get(Members + "member.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["memberlogin"] = u, ["cardCode"] = "", ["telPhone"] = "" }));
            Assert.DoesNotContain($">{u}</td>", b.Html);
        }

        [Fact]
        public async Task MemberMessagesAreFilteredByTypeRepliedAndDeleted()
        {
            var u = Unique("mm");
            var member = Member(u, "pw");
            var type = Insert($"insert into DB_Msgtype(msgtype) values('类{u}')");
            var msg = Insert($"insert into DB_Msg(msgtypeid,memberid,title,content,updatetime,states) values({type},{member},'问{u}','何时发货',now(),0)");
            var b = await SignedIn();
            await b.Get(Members + "member_msg.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["msg_type"] = type.ToString(), ["keyname"] = "" }));
            Assert.Matches($"<td>{u}</td><td><a href=\"member_msg_add.aspx\\?mid={msg}\">问{u}</a></td><td>[^<]*</td><td>类{u}</td><td>&nbsp;</td><td>未回复</td>", b.Html);

            await b.Get(Members + $"member_msg_add.aspx?mid={msg}");
            Assert.Contains($"<span id=\"member\">{u}</span>", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["replays"] = "明天发货" }, "Button2");
            Assert.Equal("明天发货 1", Sql($"select concat_ws(' ',replay,states) from DB_Msg where msgid={msg}"));

            await b.Get(Members + "member_msg.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["msg_type"] = "0", ["keyname"] = "问" + u }));
            Assert.Contains("<td>已回复</td>", b.Html);
            await b.PostBack(Click("ImageButton2", new() { [InRow(b.Html, "问" + u, "CheckBox1")] = "on", ["msg_type"] = "0", ["keyname"] = "问" + u }));
            Assert.Equal("0", Sql($"select count(*) from DB_Msg where msgid={msg}"));
        }

        [Fact]
        public async Task NewRankGetsEveryProductsShopPriceAsItsMemberPriceAndIsEditedToggledAndDeleted()
        {
            var u = Unique("mr");
            var pro = Product("品" + u, 80, 0);
            var b = await SignedIn();
            await b.Get(Members + "member_rank_add.aspx");
            Assert.Contains("name=\"score3\" id=\"score3\" type=\"text\" value=\"100\"", b.Html);
            await b.PostBack(Click("ImageButton1", new() { ["rank"] = u, ["score1"] = "10", ["score2"] = "100", ["score3"] = "90", ["isshow"] = "on" }));
            var rank = Sql($"select rankid from DB_Memberank where `rank`='{u}'");
            Assert.Equal("10 100 90 1 0", Sql($"select concat_ws(' ',score1,score2,score3,isshow,ismember) from DB_Memberank where rankid={rank}"));
            Assert.Equal("80.00", Sql($"select price from DB_Memberprice where rankid={rank} and productid={pro}"));

            await b.Get(Members + "member_rank.aspx");
            Assert.Contains($"<a href=\"member_rank_add.aspx?rankid={rank}\">{u}</a>", b.Html);
            await b.Get(Members + $"member_rank_add.aspx?rankid={rank}");
            await b.PostBack(Click("ImageButton1", new() { ["rank"] = u + "金", ["score1"] = "10", ["score2"] = "200", ["score3"] = "85", ["ismember"] = "on" }));
            Assert.Equal($"{u}金 200 85 0 1", Sql($"select concat_ws(' ',`rank`,score2,score3,isshow,ismember) from DB_Memberank where rankid={rank}"));
            Assert.Contains($"member_rank.aspx?action=noo&amp;rankid={rank}", await b.Get(Members + "member_rank.aspx"));
            await b.Get(Members + $"member_rank.aspx?action=noo&rankid={rank}");
            Assert.Equal("1", Sql($"select isshow+0 from DB_Memberank where rankid={rank}"));

            await b.Get(Members + $"member_rank.aspx?action=del&rankid={rank}");
            Assert.Equal("0 0", Sql($"select concat_ws(' ',(select count(*) from DB_Memberank where rankid={rank}),(select count(*) from DB_Memberprice where rankid={rank}))"));
        }

        [Fact]
        public async Task MemberAccountIsCreditedToTheMemberOfAnEmailAndEdited()
        {
            var u = Unique("mc");
            var member = Member(u, "pw");
            var pay = Insert($"insert into DB_Pay(payname,flag) values('付{u}',1)").ToString();
            var b = await SignedIn();
            var form = new Dictionary<string, string> { ["memberlogin"] = "无" + u + "@example.com", ["price1"] = "200", ["pay"] = pay, ["atype"] = "0", ["usercontent"] = "充" + u, ["membercontent"] = "现金", ["states"] = "1" };
            await b.Get(Members + "member_account_add.aspx");
            await b.PostBack(Click("ImageButton1", form));
            Assert.Contains("对不起，用户不存在！", b.Html);
            form["memberlogin"] = u + "@example.com";
            await b.Get(Members + "member_account_add.aspx");
            await b.PostBack(Click("ImageButton1", form));
            Assert.Contains("添加成功！", b.Html);
            var id = Sql($"select auserid from DB_Accountuser where usercontent='充{u}'");
            Assert.Equal($"{member} 200.00 {pay} 0 1 admin", Sql($"select concat_ws(' ',memberid,price1,pay,atype,states,username) from DB_Accountuser where auserid={id}"));

            await b.Get(Members + $"member_account_add.aspx?aid={id}");
            Assert.Contains($"value=\"{u}@example.com\"", b.Html);
            form["price1"] = "150"; form["atype"] = "1"; form["states"] = "0";
            await b.PostBack(Click("ImageButton1", form));
            Assert.Contains("修改成功！", b.Html);
            Assert.Equal("150.00 1 0", Sql($"select concat_ws(' ',price1,atype,states) from DB_Accountuser where auserid={id}"));
        }

        [Fact]
        public async Task MemberAccountListsTheEntriesWithLinksToEditAndAddThem()
        {
            var u = Unique("ml");
            var member = Member(u, "pw");
            var id = Insert($"insert into DB_Accountuser(memberid,price1,pay,atype,usercontent,states,updatetime,username) values({member},88,0,1,'{u}',1,now(),'admin')");
            var b = await SignedIn();
            Assert.Contains("href=\"member/member_account.aspx\"", await b.Get(Admin + "left.aspx"));
            await b.Get(Members + "member_account.aspx");
            Assert.Contains($"<a href=\"member_account_add.aspx?aid={id}\">{u}</a></td><td>{u}@example.com</td><td>88.00</td><td>&nbsp;</td><td>扣款</td><td>已确认</td>", b.Html);
            Assert.Contains("<a href=\"member_account_add.aspx\">", b.Html);
        }

        [Fact]
        public async Task AnAdministratorOpensOnlyThePagesOfItsRights()
        {
            var name = Administrator("User_Look_User", "Customer_Select");
            var b = await SignedIn(name, "pw");
            var menu = await b.Get(Admin + "left.aspx");
            Assert.Contains("href=\"member/member.aspx\"", menu);
            Assert.DoesNotContain("member/member_add.aspx", menu);
            Assert.Contains("id=\"LblRecordCount\"", await b.Get(Members + "member.aspx"));
            foreach (var page in new[] { Members + "member_add.aspx", Members + "member_msg.aspx", Admin + "order/order.aspx", Admin + "title/news.aspx" })
            {
                await b.Get(page);
                Assert.Contains("window.top.location.href='../login.aspx'", b.Html);
                Assert.DoesNotContain("<form", b.Html);
            }
        }
    }
}
