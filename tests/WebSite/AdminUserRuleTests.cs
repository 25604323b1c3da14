using System.Text.RegularExpressions;
using static ShopTests.WebSite.AdminForms;
using static ShopTests.WebSite.GiftStore;

namespace ShopTests.WebSite
{
    /// <summary>The gift-card admin's administrators: a dealer's login added with its company, the list, the rights
    /// given on userrule.aspx and checked by every page that names one, the menu, and the header's sign-out.</summary>
    public class AdminUserRuleTests
    {
        private const string TurnedAway = "window.top.location.href='../login.aspx'";

        private static string Id(string login) => Scalar($"select AdminId from DB_Adminlogin where AdminUser='{login}'");

        [Fact]
        public async Task CompanyManagerAddsADealerWithItsLoginEditsAndDeletesIt()
        {
            var u = Unique("co");
            var b = await SignedIn();
            await b.Get(Admin + "company/CompanyManager.aspx");
            await b.Submit("ImageButton1.x", new() { ["txtUserName"] = "登" + u, ["txtPassword"] = "pw" });
            Assert.Equal("CompanyManager.aspx", ScriptTarget(b.Html));
            await b.Get(Admin + "company/CompanyManager.aspx");
            await b.Submit("ImageButton1.x", new() { ["txtUserName"] = "登" + u, ["txtPassword"] = "pw", ["txtEmail"] = u + "@example.com", ["txtName"] = "公司" + u, ["txtTel"] = "010-1" });
            Assert.Contains("保存成功", b.Html);
            var admin = Id("登" + u);
            Assert.Equal(Convert.ToHexString(System.Security.Cryptography.MD5.HashData("pw"u8)), Scalar($"select AdminPwd from DB_Adminlogin where AdminId={admin}"));
            var company = Scalar($"select Id from tbCompany where Name='公司{u}' and AdminId={admin} and CompanyTypeId=1 and Telephone='010-1'");
            Assert.NotEqual("", company);
            await (await SignedIn("登" + u, "pw")).Get(Browser.WebSite + "/admin/left.aspx");

            await b.Get(Admin + "company/CompanyManager.aspx");
            await b.Submit("ImageButton1.x", new() { ["txtUserName"] = "另" + u, ["txtPassword"] = "pw", ["txtEmail"] = "e", ["txtName"] = "公司" + u });
            Assert.Contains("该公司名已存在", b.Html);
            await b.Get(Admin + $"company/CompanyManager.aspx?id={company}");
            Assert.Equal(("公司" + u, "登" + u), (b.FormValues()["txtName"], b.FormValues()["txtUserName"]));
            await b.Submit("ImageButton1.x", new() { ["txtPassword"] = "pw2", ["txtTel"] = "010-2" });
            Assert.Equal($"010-2|{admin}", Scalar($"select concat(Telephone,'|',AdminId) from tbCompany where Id={company}"));
            await b.Get(Admin + $"company/CompanyManager.aspx?action=del&id={company}");
            Assert.Equal("0", Scalar($"select count(*) from tbCompany where Id={company}"));
        }

        [Fact]
        public async Task CompanyListLinksEachDealerToCompanyManagerToEditAndDelete()
        {
            var u = Unique("cl");
            var company = Insert($"insert into tbCompany(Name,Linker,Telephone,CompanyTypeId,AdminId) values('商{u}','人{u}','010-3',1,0)");
            var b = await SignedIn();
            Assert.Contains("href=\"company/companyList.aspx\"", await b.Get(Admin + "left.aspx"));
            await b.Get(Admin + "company/companyList.aspx");
            Assert.Contains($"<a href=\"CompanyManager.aspx?id={company}\">商{u}</a></td><td>人{u}</td><td>010-3</td>", b.Html);
            Assert.Contains($"<a href=\"CompanyManager.aspx?action=del&amp;id={company}\">删除</a>", b.Html);
            await b.Get(Admin + $"company/CompanyManager.aspx?action=del&id={company}");
            Assert.DoesNotContain($"商{u}", await b.Get(Admin + "company/" + ScriptTarget(b.Html)));
        }

        [Fact]
        public async Task UserlistListsTheAdministratorsKeepsTheFirstAndDeletesOthers()
        {
            string one = Administrator(), two = Administrator();
            var b = await SignedIn();
            Assert.Equal("", InRow(await b.Get(Admin + "user/userlist.aspx"), ">admin<", "CheckBox1"));
            for (int page = 1, last; (last = Regex.Matches(b.Html, "Page\\$(\\d+)").Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(0).Max()) > page; page = last)
                await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "GridView1", ["__EVENTARGUMENT"] = "Page$" + last });
            Assert.Contains($"userrule.aspx?uid={Id(one)}", b.Html);
            await b.Submit("Button1", new() { [InRow(b.Html, ">" + one + "<", "CheckBox1")] = "on" });
            await b.Get(Admin + $"user/userlist.aspx?action=del&uid={Id(two)}");
            Assert.Equal("0", Scalar($"select count(*) from DB_Adminlogin where AdminUser in ('{one}','{two}')"));
            Assert.Equal("admin", Scalar("select AdminUser from DB_Adminlogin where AdminId=1"));
        }

        [Fact]
        public async Task UserruleSavesTheCheckedRightsAndAnAdministratorIsTurnedAwayWithoutThem()
        {
            var name = Administrator();
            var id = Id(name);
            var b = await SignedIn();
            await b.Get(Admin + $"user/userrule.aspx?uid={id}");
            Assert.Equal(",", b.FormValues()["hdList"]);
            await b.Submit("btnSave", new() { ["hdList"] = ",59,57," });
            Assert.Equal("57,59", Scalar($"select group_concat(RuleId order by RuleId) from tbUserRuleRef where AdminId={id}"));
            await b.Get(Admin + $"user/userrule.aspx?uid={id}");
            Assert.Equal(",57,59,", b.FormValues()["hdList"]);
            Assert.Contains("checked='checked' id='59'/>公告编辑", b.Html);

            var a = await SignedIn(name, "pw");
            Assert.Contains("txtBody", await a.Get(Admin + "system/Bulletin.aspx"));
            Assert.Contains(TurnedAway, await a.Get(Admin + "system/navigator.aspx"));
            await b.Get(Admin + $"user/userrule.aspx?uid={id}");
            await b.Submit("btnSave", new() { ["hdList"] = "," });
            Assert.Equal("0", Scalar($"select count(*) from tbUserRuleRef where AdminId={id}"));
            Assert.Contains(TurnedAway, await a.Get(Admin + "system/Bulletin.aspx"));
        }

        /// <summary>Each page that checks a right, with it: an administrator holding it opens the page, one without is turned away.</summary>
        private static readonly (string Page, string Rule)[] Checked =
        {
            ("system/navigatora.aspx", "首语管理"), ("system/navigatora_edit.aspx", "网站栏目"), ("system/navigator.aspx", "UpdateNavigator"),
            ("system/Bulletin.aspx", "bulletin"), ("system/ProfessionAreaType.aspx", "SHOP_PLUGINS_SET"), ("banner.aspx", "Configuration_FlaPlayer"),
            ("user/userlist.aspx", "系统角色管理"), ("company/CompanyManager.aspx", "Company_ADD"), ("product/comment_manage.aspx", "评论"),
            ("product/category.aspx", "Product_Class_Look"),
        };

        [Fact]
        public async Task EveryPageThatNamesARightOpensOnlyForAnAdministratorHoldingIt()
        {
            var odd = Checked.Where((_, i) => i % 2 == 1).Select(c => c.Rule).ToArray();
            var even = Checked.Where((_, i) => i % 2 == 0).Select(c => c.Rule).ToArray();
            foreach (var rules in new[] { odd, even })
            {
                var name = Administrator(rules);
                if (rules == even) // the menu's right for the dealer page, which checks Company_ADD
                    Sql($"insert into tbUserRuleRef(AdminId,RuleId) select {Id(name)},ruleID from tbRule where Name=binary 'Company_Add'");
                var b = await SignedIn(name, "pw");
                foreach (var (page, rule) in Checked)
                {
                    var html = await b.Get(Admin + page);
                    Assert.True(rules.Contains(rule) != html.Contains(TurnedAway), page + " for " + string.Join(",", rules));
                }
            }
        }

        [Fact]
        public async Task APageOpenedWithARightIsTurnedAwayOnPostBackOnceTheRightIsTakenAway()
        {
            var name = Administrator(Checked.Select(c => c.Rule).ToArray());
            var b = await SignedIn(name, "pw");
            var forms = new List<(Uri Action, Dictionary<string, string> Fields)>();
            foreach (var (page, _) in Checked)
            {
                await b.Get(Admin + page);
                forms.Add((b.FormAction(), b.HiddenFields()));
            }
            Sql($"delete from tbUserRuleRef where AdminId={Id(name)}");
            foreach (var (action, fields) in forms)
                Assert.Contains(TurnedAway, await b.PostFields(action.ToString(), fields));
        }

        [Fact]
        public async Task TheMenuLinksTheSettingsPagesAndTheHeaderSignsOut()
        {
            var b = await SignedIn();
            var left = await b.Get(Admin + "left.aspx");
            foreach (var page in new[] { "system/shop_config03", "system/shop_config02", "system/captcha_manage", "pay/payment", "language", "template", "link/link", "admin_db",
                "banner", "system/navigatora_edit", "system/navigatora", "system/navigator", "system/Bulletin", "system/ProfessionAreaType", "company/CompanyManager", "user/userlist" })
                Assert.Contains($"href=\"{page}.aspx\"", left);
            Assert.Contains("images/logo.gif", left);
            Assert.Contains("礼品卡商城管理后台", left);
            await b.Submit("head_1$ImageButton1.x");
            Assert.Contains("window.top.location.href='login.aspx'", b.Html);
            Assert.Contains("window.top.location.href=", await b.Get(Admin + "left.aspx"));
            Assert.DoesNotContain("user/userlist.aspx", b.Html);
        }
    }
}
