using System.Net;
using static ShopTests.WebSite.AdminForms;
using static ShopTests.WebSite.GiftStore;

namespace ShopTests.WebSite
{
    /// <summary>The gift-card admin's site pages: friendly links, payment methods, templates, banners, the languages,
    /// the database copy, the empty test page and the phone-home script. What the tests change is put back.</summary>
    public class AdminSiteTests
    {
        private static readonly byte[] Jpeg = { 0xFF, 0xD8, 0xFF, 0xE0, 0, 0x10, (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0 };

        [Fact]
        public async Task AddlinkUploadsALogoAddsALinkAndEditsIt()
        {
            var u = Unique("lk");
            var b = await SignedIn();
            await b.Get(Admin + "link/addlink.aspx");
            await b.PostBackFiles(b.FormValues(), "Button1", ("file1", "logo.png", Browser.Png));
            var logo = b.FormValues()["linkfile"];
            Assert.True(File.Exists(Browser.WebSiteRoot("uploadfile/link/" + logo)), logo);
            await b.Submit("ImageButton1.x", new() { ["txtCn"] = "友" + u, ["txtOrder"] = "4", ["linkurl"] = "http://" + u + ".example" });
            Assert.Equal("link.aspx", ScriptTarget(b.Html));
            var id = Scalar($"select linkid from DB_Link where linkname='友{u}' and linkorder=4 and linkfile='{logo}' and visible=1 and languages=1 and updatetime is not null");
            await b.Get(Admin + "link/addlink.aspx?lid=" + id);
            Assert.Equal("修改友情链接", System.Text.RegularExpressions.Regex.Match(b.Html, "id=\"Label1\">([^<]*)<").Groups[1].Value);
            await b.Submit("ImageButton1.x", new() { ["txtCn"] = "链" + u, ["CheckBox1"] = null });
            Assert.Equal($"链{u}|4|0", Scalar($"select concat_ws('|',linkname,linkorder,visible) from DB_Link where linkid={id}"));
            File.Delete(Browser.WebSiteRoot("uploadfile/link/" + logo));
            Sql($"delete from DB_Link where linkid={id}");
        }

        [Fact]
        public async Task LinkListFindsOrdersAndDeletesTheCheckedOrOneLink()
        {
            var u = Unique("ll");
            int a = Insert($"insert into DB_Link(linkname,linkorder,visible,languages) values('甲{u}',-3,1,1)"), c = Insert($"insert into DB_Link(linkname,linkorder,visible,languages) values('乙{u}',-2,1,1)");
            var b = await SignedIn();
            await b.Get(Admin + "link/link.aspx");
            await b.Submit("Button3", new() { ["keyname"] = u });
            Assert.Contains("甲" + u, b.Html);
            await b.Get(Admin + "link/link.aspx");
            await b.Submit("Button2", new() { [InRow(b.Html, "甲" + u, "CheckBox1")] = "on", [InRow(b.Html, "甲" + u, "TextBox1")] = "-1", [InRow(b.Html, "乙" + u, "TextBox1")] = "-9" });
            Assert.Equal("-1|-2", Scalar($"select group_concat(linkorder order by linkid separator '|') from DB_Link where linkid in ({a},{c})"));
            await b.Get(Admin + "link/link.aspx");
            await b.Submit("Button1", new() { [InRow(b.Html, "甲" + u, "CheckBox1")] = "on" });
            await b.Get(Admin + "link/link.aspx");
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = InRow(b.Html, "乙" + u, "LinkButton1"), ["__EVENTARGUMENT"] = "" });
            Assert.Equal("0", Scalar($"select count(*) from DB_Link where linkid in ({a},{c})"));
        }

        [Fact]
        public async Task PaymentInstallsAndUninstallsAMethod()
        {
            var u = Unique("pm");
            var pay = Insert($"insert into DB_Pay(payname,paycontent,pay,payauthor,flag) values('付{u}','汇款',2,'银行转账',0)");
            var b = await SignedIn();
            await b.Get(Admin + "pay/payment.aspx");
            Assert.Contains($"payment.aspx?action=install&amp;pid={pay}\">安装", b.Html);
            await b.Get(Admin + $"pay/payment.aspx?action=install&pid={pay}");
            Assert.Equal("1", Scalar($"select flag from DB_Pay where payid={pay}"));
            Assert.Contains($"payment.aspx?action=uninstall&amp;pid={pay}'>卸载", await b.Get(Admin + "pay/payment.aspx"));
            await b.Get(Admin + $"pay/payment.aspx?action=uninstall&pid={pay}");
            Assert.Equal("0", Scalar($"select flag from DB_Pay where payid={pay}"));
            Sql($"delete from DB_Pay where payid={pay}");
        }

        /// <summary>Runs a test and puts back which template is in use.</summary>
        private static async Task KeepingTheTemplate(Func<Task> test)
        {
            var inUse = Scalar("select ifnull(group_concat(modelid),0) from DB_Model where visible=1");
            try { await test(); }
            finally { Sql($"update DB_Model set visible=modelid in ({inUse})"); }
        }

        /// <summary>Clicks a list's radio button of its own group: it posts the form back at once (AutoPostBack).</summary>
        private static Task<string> Choose(Browser b, string radio)
        {
            var form = b.FormValues();
            form[radio] = "rbttruck";
            form["__EVENTTARGET"] = radio[..radio.LastIndexOf('$')] + "$rbttruck";
            return b.PostBack(form);
        }

        [Fact]
        public Task AddtemplateAddsATemplateThatTemplateListsAndPutsInUse() => KeepingTheTemplate(async () =>
        {
            var u = Unique("tp");
            var b = await SignedIn();
            await b.Get(Admin + "addtemplate.aspx");
            await b.Submit("ImageButton1.x", new() { ["modelname"] = "模" + u, ["width1"] = "760", ["height1"] = "200" });
            var id = Scalar($"select modelid from DB_Model where modelname='模{u}' and width1=760 and height1=200 and gnames='template' and visible=0");
            await b.Get(Admin + "addtemplate.aspx?tid=" + id);
            await b.Submit("ImageButton1.x", new() { ["height1"] = "210" });
            Assert.Equal("210", Scalar($"select height1 from DB_Model where modelid={id}"));

            await b.Get(Admin + "template.aspx");
            var radio = System.Text.RegularExpressions.Regex.Match(b.Html, $"name=\"([^\"]*\\${id})\"").Groups[1].Value;
            await Choose(b, radio);
            Assert.Equal(new[] { radio }, b.FormValues().Keys.Where(k => k.StartsWith("DataList1")));
            await b.Submit("ImageButton1.x");
            Assert.Equal(id, Scalar("select group_concat(modelid) from DB_Model where visible=1 and isright=1"));
            Sql($"delete from DB_Model where modelid={id}");
        });

        /// <summary>Presses the banner page's save button with one field changed and the file input given.</summary>
        private static Task<byte[]> Save(Browser b, string field, string value, (string, string, byte[]) file)
        {
            var form = b.FormValues();
            form[field] = value;
            form["ImageButton1.x"] = form["ImageButton1.y"] = "1";
            return b.PostBackWithFiles(form.Where(f => !f.Key.StartsWith("__")).Select(f => (f.Key, f.Value)), new[] { file }, "z");
        }

        [Fact]
        public Task BannerAddsAPictureToTheTemplateInUseEditsItsLinkAndDeletesIt() => KeepingTheTemplate(async () =>
        {
            var u = Unique("bn");
            var model = Insert($"insert into DB_Model(modelname,width1,height1,visible,isright) values('横{u}',980,120,1,1)");
            Sql($"update DB_Model set visible=0 where modelid<>{model}");
            var b = await SignedIn();
            await b.Get(Admin + "banner.aspx");
            Assert.Contains("宽 × 高：980 × 120", b.Html);
            await Save(b, "text", "http://" + u + ".example", ("File8", "b.jpg", Jpeg));
            var (flash, pic) = (Scalar($"select flashid from DB_Flash where modelid={model} and flashurl='http://{u}.example' and visible=1"), Scalar($"select flashpic from DB_Flash where modelid={model}"));
            Assert.Equal(HttpStatusCode.OK, (await b.FetchBytes(Browser.WebSite + "/uploadfile/" + pic.Replace('\\', '/'))).Status);
            await b.Get(Admin + "banner.aspx");
            await Save(b, $"content_{flash}", "http://b.example", ("File8", "", Array.Empty<byte>()));
            Assert.Equal("http://b.example|1", Scalar($"select concat(flashurl,'|',count(*)) from DB_Flash where modelid={model}"));
            await b.Get(Admin + $"banner.aspx?action=del&flashid={flash}");
            Assert.Equal("0", Scalar($"select count(*) from DB_Flash where modelid={model}"));
            File.Delete(Browser.WebSiteRoot("uploadfile/" + pic.Replace('\\', '/')));
            Sql($"delete from DB_Model where modelid={model}");
        });

        [Fact]
        public async Task LanguageHidesALanguageAndChangesTheDefaultOne()
        {
            var u = Unique("ln");
            var lang = Insert($"insert into DB_Language(languages,visible,istrue) values('语{u}',1,0)");
            var was = Scalar("select group_concat(languageid) from DB_Language where istrue=1");
            try
            {
                var b = await SignedIn();
                await b.Get(Admin + "language.aspx");
                var box = System.Text.RegularExpressions.Regex.Match(b.Html, $"name=\"(DataList1\\$ctl\\d+\\$CheckBox1)\"[^>]*/><label[^>]*>语{u}<").Groups[1].Value;
                var radio = System.Text.RegularExpressions.Regex.Match(b.Html, $"name=\"(DataList2\\$ctl\\d+\\${lang})\"").Groups[1].Value;
                var signedOut = b.FormValues();
                signedOut.Remove(box);
                signedOut["ImageButton1.x"] = signedOut["ImageButton1.y"] = "1";
                await new Browser().PostFields(Admin + "language.aspx", signedOut);
                Assert.Equal("1", Scalar($"select visible+0 from DB_Language where languageid={lang}"));
                await Choose(b, radio);
                await b.Submit("ImageButton1.x", new() { [box] = null });
                Assert.Equal($"0|{lang}", Scalar($"select concat(visible+0,'|',(select group_concat(languageid) from DB_Language where istrue=1)) from DB_Language where languageid={lang}"));
            }
            finally
            {
                Sql($"update DB_Language set istrue=languageid in ({was}); delete from DB_Language where languageid={lang}");
            }
        }

        [Fact]
        public async Task AdminDbBacksUpRestoresAndCompactsTheDatabaseFile()
        {
            var u = Unique("db");
            var db = Browser.WebSiteRoot($"App_Data/{u}.mdb");
            Directory.CreateDirectory(Path.GetDirectoryName(db));
            File.WriteAllText(db, "原来的");
            var b = await SignedIn();
            await b.Get(Admin + "admin_db.aspx");
            await b.Submit("ImageButton1.x", new() { ["TextBox1"] = $"App_Data/{u}.mdb", ["TextBox3"] = u + ".bak" });
            Assert.Equal("原来的", File.ReadAllText(Browser.WebSiteRoot($"Databackcopy/{u}.bak")));
            File.WriteAllText(db, "改过的");
            await b.Get(Admin + "admin_db.aspx");
            await b.Submit("ImageButton2.x", new() { ["TextBox4"] = $"Databackcopy/{u}.bak", ["TextBox5"] = $"App_Data/{u}.mdb" });
            Assert.Equal("原来的", File.ReadAllText(db));
            await b.Get(Admin + "admin_db.aspx");
            await b.Submit("ImageButton3.x", new() { ["TextBox6"] = $"App_Data/{u}.mdb" });
            Assert.Contains("数据库压缩成功", b.Html);
            Assert.Equal("原来的", File.ReadAllText(db));
            await b.Get(Admin + "admin_db.aspx");
            await b.Submit("ImageButton2.x", new() { ["TextBox4"] = "Databackcopy/none.bak", ["TextBox5"] = $"App_Data/{u}.mdb" });
            Assert.Contains("备份数据库不存在", b.Html);
            File.Delete(db);
            File.Delete(Browser.WebSiteRoot($"Databackcopy/{u}.bak"));
        }

        [Fact]
        public async Task TheEmptyTestPageOpensAndTheScriptPageWritesItsTrackerOnlyForOtherHosts()
        {
            var b = new Browser();
            Assert.Contains("<title>TestCrossJSa</title>", await b.Get(Browser.WebSite + "/admin/TestCrossJSa.aspx"));
            Assert.Equal("", await b.Get(Browser.WebSite + "/admin/website.aspx"));
            using var http = new HttpClient();
            var req = new HttpRequestMessage(HttpMethod.Get, Browser.WebSite + "/admin/website.aspx");
            req.Headers.Host = "shop.test";
            Assert.StartsWith("_dwrite('<script language=javascript src=", await (await http.SendAsync(req)).Content.ReadAsStringAsync());
        }
    }
}
