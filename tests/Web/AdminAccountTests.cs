using System.Text.RegularExpressions;

namespace ShopTests.Web
{
    /// <summary>Backstage: administrators, members, member ranks and site messages.</summary>
    public class AdminAccountTests
    {
        private static string Name() => "t" + Guid.NewGuid().ToString("N")[..10];

        private static async Task<Browser> Admin()
        {
            var b = new Browser();
            await b.AdminLogin();
            return b;
        }

        [Fact]
        public async Task AdminFormAddsEditsAndRefusesATakenUserName()
        {
            var b = await Admin();
            var name = Name();
            var form = new Dictionary<string, string> { ["txtUserName"] = name, ["txtUserPwd"] = "pw", ["txtAgainUserPwd"] = "pw", ["txtEmail"] = "a@example.com", ["txtName"] = "甲", ["txtDepart"] = "部", ["adminGroup"] = "1", ["state"] = "1" };
            await b.Get(Browser.Web + "/backstage/admin.aspx?ot=ad");
            await b.PostBack(form, "btnSubmit");
            Assert.Equal("添加成功！", b.AlertText);
            await b.Get(Browser.Web + "/backstage/admin.aspx?ot=ad");
            await b.PostBack(form, "btnSubmit");
            Assert.Equal("添加失败！", b.AlertText);
            Assert.Equal(1L, Browser.Scalar("web", $"select count(*) from tb_admin where userName='{name}'"));

            var id = Browser.Scalar("web", $"select id from tb_admin where userName='{name}'");
            await b.Get(Browser.Web + $"/backstage/admin.aspx?ot=ed&id={id}");
            Assert.Contains($"value=\"{name}\" readonly=\"readonly\"", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["txtEmail"] = "b@example.com", ["txtName"] = "乙", ["txtDepart"] = "部", ["adminGroup"] = "1", ["state"] = "0" }, "btnSubmit");
            Assert.Equal("更新成功！", b.AlertText);
            Assert.Equal("b@example.com", Browser.Scalar("web", $"select email from tb_admin where id={id}"));
            Assert.NotNull(Browser.Scalar("web", $"select userPwd from tb_admin where id={id}"));
            var login = new Browser();
            await login.AdminLogin(name, "pw");
            Assert.Contains("用户名或密码错误", login.Html);
        }

        [Fact]
        public async Task NotLoggedInTheAdminFormAddsNoAdministrator()
        {
            var b = new Browser();
            var name = Name();
            await b.Get(Browser.Web + "/backstage/admin.aspx?ot=ad");
            await b.PostBack(new Dictionary<string, string> { ["txtUserName"] = name, ["txtUserPwd"] = "pw", ["txtAgainUserPwd"] = "pw", ["txtEmail"] = "a@example.com", ["txtName"] = "甲", ["txtDepart"] = "部", ["adminGroup"] = "1", ["state"] = "1" }, "btnSubmit");
            Assert.Contains("top.location=\"login.html\"", b.Html);
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_admin where userName='{name}'"));
        }

        [Fact]
        public async Task AdminListSearchesSortsAndDeletes()
        {
            var b = await Admin();
            var tag = Name();
            foreach (var n in new[] { tag + "b", tag + "a" })
                Browser.Scalar("web", $"insert into tb_admin(adminGroup,userName,userPwd,state) values(1,'{n}','x',1)");
            await b.Get(Browser.Web + $"/backstage/admin_list.aspx?t=userName&kw={tag}&or=userName&ot=0");
            Assert.True(b.Html.IndexOf(tag + "a<") < b.Html.IndexOf(tag + "b<"));
            Assert.DoesNotContain("<td>admin</td>", b.Html);
            await b.Get(Browser.Web + $"/backstage/admin_list.aspx?t=userName&kw={tag}&or=userName&ot=1");
            Assert.True(b.Html.IndexOf(tag + "b<") < b.Html.IndexOf(tag + "a<"));
            var target = Regex.Match(b.Html, "__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value;
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = target });
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_admin where userName='{tag}b'"));
            Assert.Contains(tag + "a<", b.Html);
        }

        [Fact]
        public async Task MemberFormAddsEditsAndRefusesATakenUserName()
        {
            var b = await Admin();
            var rank = Name();
            Browser.Scalar("web", $"insert into tb_userRank(rankName,points,discount,isDefault) values('{rank}',10,0.9,0)");
            var rankId = Browser.Scalar("web", $"select id from tb_userRank where rankName='{rank}'").ToString();
            var name = Name();
            var form = new Dictionary<string, string> { ["txtUserName"] = name, ["txtUserPwd"] = "pw", ["txtEmail"] = "m@example.com", ["userRank"] = rankId, ["txtPayPoints"] = "5", ["txtMoney"] = "12.5", ["state"] = "1" };
            await b.Get(Browser.Web + "/backstage/user.aspx?ot=ad");
            Assert.Contains($"<option value=\"{rankId}\">{rank}</option>", b.Html);
            await b.PostBack(form, "btnSubmit");
            Assert.Equal("添加成功！", b.AlertText);
            await b.Get(Browser.Web + "/backstage/user.aspx?ot=ad");
            await b.PostBack(form, "btnSubmit");
            Assert.Equal("添加失败！", b.AlertText);

            var id = Browser.Scalar("web", $"select id from tb_user where userName='{name}'");
            await b.Get(Browser.Web + $"/backstage/user.aspx?ot=ed&id={id}");
            Assert.Contains("value=\"12.50\"", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["txtEmail"] = "n@example.com", ["userRank"] = rankId, ["txtPayPoints"] = "7", ["txtMoney"] = "3", ["state"] = "0" }, "btnSubmit");
            Assert.Equal("更新成功！", b.AlertText);
            Assert.Equal(7, Convert.ToInt32(Browser.Scalar("web", $"select payPoints from tb_user where id={id}")));
            await b.Get(Browser.Web + $"/backstage/user_list.aspx?t=userName&kw={name}");
            Assert.Contains($"<td>{rank}</td>", b.Html);
            Assert.Contains("<td>锁定</td>", b.Html);
        }

        [Fact]
        public async Task MemberListPagesAndDeletesTheChecked()
        {
            var b = await Admin();
            var tag = Name();
            for (var i = 0; i < 3; i++)
                Browser.Scalar("web", $"insert into tb_user(userRank,userName,userPwd,email) values(0,'{tag}{i}','x','{tag}{i}@example.com')");
            await b.Get(Browser.Web + $"/backstage/user_list.aspx?t=userName&kw={tag}&ps=2&or=userName&ot=0&p=2");
            Assert.Contains("总记录数：<strong>3</strong>共2页", b.Html);
            Assert.Contains(tag + "2<", b.Html);
            Assert.DoesNotContain(tag + "0<", b.Html);
            var id = Browser.Scalar("web", $"select id from tb_user where userName='{tag}2'");
            await b.PostBack(new Dictionary<string, string> { ["Item"] = id.ToString() }, "btnDelete");
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_user where userName='{tag}2'"));
            Assert.Contains("p=1", b.Url);
            Assert.Contains(tag + "0<", b.Html);
        }

        [Fact]
        public async Task MemberRankListSortsAndDeletes()
        {
            var b = await Admin();
            var tag = Name();
            Browser.Scalar("web", $"insert into tb_userRank(rankName,points,discount) values('{tag}a',100000001,1),('{tag}b',100000002,1)");
            await b.Get(Browser.Web + "/backstage/user_rank_list.aspx?or=points&ot=1&ps=1");
            Assert.Contains(tag + "b<", b.Html);
            var ids = $"{Browser.Scalar("web", $"select id from tb_userRank where rankName='{tag}a'")},{Browser.Scalar("web", $"select id from tb_userRank where rankName='{tag}b'")}";
            await b.PostBack(new Dictionary<string, string> { ["Item"] = ids }, "btnDelete");
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_userRank where rankName like '{tag}%'"));
        }

        [Fact]
        public async Task MessageGoesToTheMemberAndTheScriptChecksTheName()
        {
            var b = await Admin();
            var name = Name();
            Browser.NewMember(name, "pw");
            await b.Get(Browser.Web + "/backstage/send_message.aspx?t=ob");
            Assert.Contains("ajaxpro/BLL.UserManager,BLL.ashx", b.Html);
            var known = await b.AjaxProCall("/backstage/ajaxpro/BLL.UserManager,BLL.ashx", "DetectionUser", $"{{\"userName\":\"{name}\"}}");
            var unknown = await b.AjaxProCall("/backstage/ajaxpro/BLL.UserManager,BLL.ashx", "DetectionUser", "{\"userName\":\"no-such-member\"}");
            Assert.Contains("\"value\":false", known);
            Assert.Contains("\"value\":true", unknown);
            await b.Get(Browser.Web + "/backstage/send_message.aspx?t=ob");
            await b.PostBack(new Dictionary<string, string> { ["txtAddressee"] = name, ["txtTitle"] = "你好", ["txtaContent"] = "单发" }, "btnSubmit");
            Assert.Equal("发送成功！", b.AlertText);
            Assert.Equal("单发", Browser.Scalar("web", $"select content from tb_inBox where addressee='{name}' and sender='管理员'"));
        }

        [Fact]
        public async Task GroupMessageGoesToEveryChosenMember()
        {
            var b = await Admin();
            var (one, two) = (Name(), Name());
            Browser.NewMember(one, "pw");
            Browser.NewMember(two, "pw");
            await b.Get(Browser.Web + "/backstage/group_send_message.aspx?t=ob");
            Assert.Contains($"<option value=\"{one}\">", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["addUser"] = $"{one},{two}", ["txtTitle"] = "群发", ["txtaContent"] = "大家好" }, "btnSubmit");
            Assert.Equal("发送成功！", b.AlertText);
            Assert.Equal(2L, Browser.Scalar("web", $"select count(*) from tb_inBox where addressee in ('{one}','{two}') and title='群发'"));
            Assert.Equal(2L, Browser.Scalar("web", $"select count(*) from tb_outBox where addressee in ('{one}','{two}') and sender='管理员'"));
        }
    }
}
