using System.Text.RegularExpressions;

namespace ShopTests.Web
{
    /// <summary>Backstage: settings written to XML under the web root, navigation, friend links, mail servers.</summary>
    public class AdminSettingsTests
    {
        private static string Name() => "t" + Guid.NewGuid().ToString("N")[..10];

        private static async Task<Browser> Admin()
        {
            var b = new Browser();
            await b.AdminLogin();
            return b;
        }

        /// <summary>Keeps the shipped settings files as they were: restores them when disposed.</summary>
        private sealed class Restore : IDisposable
        {
            private readonly Dictionary<string, byte[]> saved = new();
            public Restore(params string[] urlPaths)
            {
                foreach (var p in urlPaths) saved[Browser.WebRootPath(p)] = File.ReadAllBytes(Browser.WebRootPath(p));
            }
            public void Dispose()
            {
                foreach (var f in saved) File.WriteAllBytes(f.Key, f.Value);
            }
        }

        private static Dictionary<string, string> TextInputs(string html)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html.Substring(html.IndexOf("<body>")), "<input name=\"(\\w+)\"[^>]*type=\"text\"[^>]*value=\"([^\"]*)\"")) form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(m.Groups[2].Value);
            return form;
        }

        [Fact]
        public async Task BasicSettingsSaveTheXmlTheCustomerCodeAndTheLogo()
        {
            using var keep = new Restore("/cn/xml/website_set.xml", "/cn/xml/customer_code.txt");
            var b = await Admin();
            await b.Get(Browser.Web + "/backstage/basic_set.aspx");
            var logo = Browser.WebRootPath(Regex.Match(b.Html, "<img src=\"([^\"]+)\" id=\"imgLogo\"").Groups[1].Value);
            var shipped = File.Exists(logo) ? File.ReadAllBytes(logo) : null;
            try
            {
                var form = TextInputs(b.Html);
                var name = Name();
                form["txtCnEnterpriseName"] = name;
                form["txtaCutomerCode"] = "<script>kf()</script>";
                await b.PostBackFiles(form, "btnSubmit", ("fileLogo", "logo.jpg", new byte[] { 0xFF, 0xD8, 1, 2 }), ("fielServiceTel", "", Array.Empty<byte>()));
                Assert.Equal("更新成功！", b.AlertText);
                await b.Get(Browser.Web + "/backstage/basic_set.aspx");
                Assert.Contains($"value=\"{name}\"", b.Html);
                Assert.Contains("&lt;script&gt;kf()&lt;/script&gt;</textarea>", b.Html);
                Assert.Equal(new byte[] { 0xFF, 0xD8, 1, 2 }, File.ReadAllBytes(logo));
            }
            finally
            {
                if (shipped == null) File.Delete(logo); else File.WriteAllBytes(logo, shipped);
            }
        }

        [Fact]
        public async Task SystemNoticeSavesAndReadsBack()
        {
            using var keep = new Restore("/cn/xml/system_notice.xml");
            var b = await Admin();
            await b.Get(Browser.Web + "/backstage/system_notice.aspx");
            await b.PostBack(new Dictionary<string, string> { ["txtaNoticeTitle"] = "今晚 <维护> & 升级", ["txtUrl"] = "/cn/notice.html", ["isShow"] = "1" }, "btnSubmit");
            Assert.Equal("更新成功！", b.AlertText);
            await b.Get(Browser.Web + "/backstage/system_notice.aspx");
            Assert.Contains("今晚 &lt;维护&gt; &amp; 升级</textarea>", b.Html);
            Assert.Contains("value=\"/cn/notice.html\"", b.Html);
            Assert.Matches("value=\"1\" id=\"rdIsShow1\"[^>]*checked", b.Html);
        }

        [Fact]
        public async Task NotLoggedInTheSystemNoticeFormChangesNothing()
        {
            using var keep = new Restore("/cn/xml/system_notice.xml");
            var before = File.ReadAllBytes(Browser.WebRootPath("/cn/xml/system_notice.xml"));
            var b = new Browser();
            await b.Get(Browser.Web + "/backstage/system_notice.aspx");
            await b.PostBack(new Dictionary<string, string> { ["txtaNoticeTitle"] = Name(), ["txtUrl"] = "/cn/notice.html", ["isShow"] = "1" }, "btnSubmit");
            Assert.Contains("top.location=\"login.html\"", b.Html);
            Assert.Equal(before, File.ReadAllBytes(Browser.WebRootPath("/cn/xml/system_notice.xml")));
        }

        [Fact]
        public async Task AdvertisingSavesEverySlotIPushAndCustomAds()
        {
            var xml = new[] { "home", "goods_list", "promotion_goods_list", "page", "custom_advertising", "ipush_set" }.Select(x => $"/cn/xml/{x}.xml").ToArray();
            using var keep = new Restore(xml);
            var before = Directory.GetFiles(Browser.WebRootPath("/cn/advertising"));
            try
            {
                var b = await Admin();
                await b.Get(Browser.Web + "/backstage/advertising_set.aspx");
                var slots = Regex.Matches(b.Html.Substring(b.Html.IndexOf("<body>")), "<input name=\"(file\\w+)\" type=\"file\"").Select(m => m.Groups[1].Value).ToList();
                Assert.Equal(33, slots.Count);
                var form = TextInputs(b.Html);
                var alt = Name();
                form["txtHomeSlidesAlt1"] = alt;
                form["txtPageTopLink"] = "/cn/top.html";
                form["ipushEnable"] = "true";
                var chances = Regex.Matches(b.Html, "name=\"ipushAd\" type=\"text\" maxlength=\"3\" value=\"(\\d*)\"").Select(m => m.Groups[1].Value).ToList();
                chances[0] = "30";
                form["ipushAd"] = string.Join(",", chances);
                form.Remove("ipushAdTitle");
                var titles = chances.Select((_, i) => ("ipushAdTitle", $"t{i},{alt}")).ToList();
                form["hdCustomAd"] = "0";
                form["customAdAlt"] = alt + "自定义";
                form["customAdUrl"] = "/cn/custom.html";
                var files = slots.Select(s => (s, s == "fileHomeSlides1" ? "slide.jpg" : "", s == "fileHomeSlides1" ? new byte[] { 1, 2, 3 } : Array.Empty<byte>())).ToList();
                files.Add(("fileCustomAd", "custom.jpg", new byte[] { 4, 5 }));
                await b.PostBackWithFiles(form.Select(f => (f.Key, f.Value)).Concat(titles), files, "btnAdvertisingSubmit");
                Assert.Equal("更新成功！", b.AlertText);

                await b.Get(Browser.Web + "/backstage/advertising_set.aspx");
                Assert.Matches($"id=\"imgHomeSlides1\"[^>]*alt=\"{alt}\"|alt=\"{alt}\"[^>]*id=\"imgHomeSlides1\"", b.Html);
                Assert.Contains("value=\"/cn/top.html\"", b.Html);
                Assert.Matches("value=\"true\" id=\"Radio1\"[^>]*checked", b.Html);
                Assert.Contains("name=\"ipushAd\" type=\"text\" maxlength=\"3\" value=\"30\"", b.Html);
                Assert.Contains($"name=\"ipushAdTitle\" type=\"text\" value=\"t1,{alt}\"", b.Html);
                Assert.Contains($"value=\"{alt}自定义\"", b.Html);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Browser.WebRootPath("/cn/advertising/HomeSlides1.jpg")));
                var custom = Regex.Match(File.ReadAllText(Browser.WebRootPath("/cn/xml/custom_advertising.xml")), "src=\"([^\"]+)\"").Groups[1].Value;
                Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(Browser.WebRootPath(custom)));
            }
            finally
            {
                foreach (var f in Directory.GetFiles(Browser.WebRootPath("/cn/advertising")).Except(before)) File.Delete(f);
            }
        }

        [Fact]
        public async Task NavigationCategoriesAreAddedAndDropped()
        {
            var b = await Admin();
            var tag = Name();
            Browser.Scalar("web", $"insert into tb_category(id,categoryName,sortOrder) values(uuid(),'{tag}a',-1),(uuid(),'{tag}b',-1)");
            var a = Browser.Scalar("web", $"select categoryIdentity from tb_category where categoryName='{tag}a'").ToString();
            var c = Browser.Scalar("web", $"select categoryIdentity from tb_category where categoryName='{tag}b'").ToString();
            var kept = Regex.Matches(await b.Get(Browser.Web + "/backstage/navigation_category_set.aspx"), "name=\"(\\w+Category)\" value=\"(\\d+)\" type=\"checkbox\" checked").GroupBy(m => m.Groups[1].Value).ToDictionary(g => g.Key, g => string.Join(",", g.Select(m => m.Groups[2].Value)));
            Dictionary<string, string> Form(string menu, string news) => new[] { "menuCategory", "newsCategory", "promotionCategory", "moduleCategory" }
                .ToDictionary(k => k, k => string.Join(",", new[] { kept.GetValueOrDefault(k), k == "menuCategory" ? menu : k == "newsCategory" ? news : "" }.Where(x => !string.IsNullOrEmpty(x))))
                .Where(f => f.Value != "").ToDictionary(f => f.Key, f => f.Value);
            await b.PostBack(Form($"{a},{c}", a), "btnSubmit");
            Assert.Equal("更新成功！", b.AlertText);
            Assert.Equal(3L, Browser.Scalar("web", $"select count(*) from tb_navigationCategory where category in ({a},{c})"));
            await b.Get(Browser.Web + "/backstage/navigation_category_set.aspx");
            Assert.Contains($"name=\"newsCategory\" value=\"{a}\" type=\"checkbox\" checked=\"checked\" />{tag}a", b.Html);
            await b.PostBack(Form(c, ""), "btnSubmit");
            Assert.Equal(1L, Browser.Scalar("web", $"select count(*) from tb_navigationCategory where category in ({a},{c})"));
            Assert.Equal(1L, Browser.Scalar("web", $"select count(*) from tb_navigationCategory where category={c} and navigationType=0"));
        }

        [Fact]
        public async Task CustomNavigationIsAddedEditedAndListed()
        {
            var b = await Admin();
            var title = Name();
            await b.Get(Browser.Web + "/backstage/custom_navigation.aspx?ot=ad");
            await b.PostBack(new Dictionary<string, string> { ["txtTitle"] = title, ["txtUrl"] = "/cn/a.html", ["txtSortOrder"] = "3" }, "btnSubmit");
            Assert.Equal("添加成功！", b.AlertText);
            var id = Browser.Scalar("web", $"select id from tb_customNavigation where title='{title}'");
            await b.Get(Browser.Web + $"/backstage/custom_navigation.aspx?ot=ed&id={id}");
            Assert.Contains("value=\"/cn/a.html\"", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["txtTitle"] = title + "改", ["txtUrl"] = "/cn/b.html", ["txtSortOrder"] = "4" }, "btnSubmit");
            Assert.Equal("更新成功！", b.AlertText);
            await b.Get(Browser.Web + "/backstage/custom_navigation_list.aspx");
            Assert.Contains($"<td>{title}改</td>\n<td>/cn/b.html</td>", b.Html);
        }

        [Fact]
        public async Task CustomNavigationListSortsAndDeletes()
        {
            var b = await Admin();
            var tag = Name();
            Browser.Scalar("web", $"insert into tb_customNavigation(title,url,sortOrder) values('{tag}',' /x',1000000)");
            await b.Get(Browser.Web + "/backstage/custom_navigation_list.aspx?or=sortOrder&ot=1&ps=1");
            Assert.Contains($"<td>{tag}</td>", b.Html);
            var target = Regex.Match(b.Html, "__doPostBack\\(&#39;(rptNavigation[^&]*)&#39;").Groups[1].Value;
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = target });
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_customNavigation where title='{tag}'"));
        }

        [Fact]
        public async Task FriendLinkStoresItsLogoAndANewLogoReplacesTheOld()
        {
            var b = await Admin();
            var name = Name();
            await b.Get(Browser.Web + "/backstage/frend_link.aspx?ot=ad");
            await b.PostBackFiles(new Dictionary<string, string> { ["txtLinkName"] = name, ["txtLinkUrl"] = "http://example.com/", ["txtSortOrder"] = "1" }, "btnSubmit", ("fileLinkLogo", "a.png", new byte[] { 7 }));
            Assert.Equal("添加成功！", b.AlertText);
            var id = Browser.Scalar("web", $"select id from tb_frendLink where linkName='{name}'");
            var first = (string)Browser.Scalar("web", $"select linkLogo from tb_frendLink where id={id}");
            Assert.StartsWith("/cn/frend_link_logo/", first);
            Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(Browser.WebRootPath(first)));

            await b.Get(Browser.Web + $"/backstage/frend_link.aspx?ot=ed&id={id}");
            Assert.Contains($"src=\"{first}\"", b.Html);
            await Task.Delay(10);
            await b.PostBackFiles(new Dictionary<string, string> { ["txtLinkName"] = name, ["txtLinkUrl"] = "http://example.org/", ["txtSortOrder"] = "2" }, "btnSubmit", ("fileLinkLogo", "b.png", new byte[] { 8 }));
            Assert.Equal("更新成功！", b.AlertText);
            var second = (string)Browser.Scalar("web", $"select linkLogo from tb_frendLink where id={id}");
            Assert.NotEqual(first, second);
            Assert.False(File.Exists(Browser.WebRootPath(first)));
            File.Delete(Browser.WebRootPath(second));
        }

        [Fact]
        public async Task FriendLinkIsAddedOnlyByAnAdministratorAndWithoutALogoGetsOneOnEdit()
        {
            var visitor = new Browser();
            var name = Name();
            await visitor.Get(Browser.Web + "/backstage/frend_link.aspx?ot=ad");
            await visitor.PostBackFiles(new Dictionary<string, string> { ["txtLinkName"] = name, ["txtLinkUrl"] = "http://example.com/", ["txtSortOrder"] = "1" }, "btnSubmit", ("fileLinkLogo", "", Array.Empty<byte>()));
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_frendLink where linkName='{name}'"));
            Assert.DoesNotContain("<form", await visitor.Get(Browser.Web + "/backstage/goods_add.aspx"));
            var b = await Admin();
            await b.Get(Browser.Web + "/backstage/frend_link.aspx?ot=ad");
            await b.PostBackFiles(new Dictionary<string, string> { ["txtLinkName"] = name, ["txtLinkUrl"] = "http://example.com/", ["txtSortOrder"] = "1" }, "btnSubmit", ("fileLinkLogo", "", Array.Empty<byte>()));
            Assert.Equal("添加成功！", b.AlertText);
            var id = Browser.Scalar("web", $"select id from tb_frendLink where linkName='{name}'");
            await b.Get(Browser.Web + $"/backstage/frend_link.aspx?ot=ed&id={id}");
            await b.PostBackFiles(new Dictionary<string, string> { ["txtLinkName"] = name, ["txtLinkUrl"] = "http://example.com/", ["txtSortOrder"] = "1" }, "btnSubmit", ("fileLinkLogo", "c.png", new byte[] { 6 }));
            Assert.Equal("更新成功！", b.AlertText);
            var logo = (string)Browser.Scalar("web", $"select linkLogo from tb_frendLink where id={id}");
            Assert.Equal(new byte[] { 6 }, File.ReadAllBytes(Browser.WebRootPath(logo)));
            File.Delete(Browser.WebRootPath(logo));
        }

        [Fact]
        public async Task FriendLinkListDeleteRemovesTheLogoFile()
        {
            var b = await Admin();
            var name = Name();
            var logo = $"/cn/frend_link_logo/{name}.png";
            File.WriteAllBytes(Browser.WebRootPath(logo), new byte[] { 9 });
            Browser.Scalar("web", $"insert into tb_frendLink(linkName,linkUrl,linkLogo) values('{name}','http://example.com/','{logo}')");
            await b.Get(Browser.Web + $"/backstage/frend_link_list.aspx?t=linkName&kw={name}");
            Assert.Contains($"src=\"{logo}\"", b.Html);
            var id = Browser.Scalar("web", $"select id from tb_frendLink where linkName='{name}'");
            await b.PostBack(new Dictionary<string, string> { ["Item"] = id.ToString() }, "btnDelete");
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_frendLink where id={id}"));
            Assert.False(File.Exists(Browser.WebRootPath(logo)));
        }

        [Fact]
        public async Task MailServerIsAddedEditedAndItsPasswordKept()
        {
            var b = await Admin();
            var from = Name() + "@example.com";
            var form = new Dictionary<string, string> { ["txtFromAddress"] = from, ["txtFromName"] = "商城", ["txtMailDomain"] = "127.0.0.1", ["txtMailDomainPort"] = "25", ["txtMailServerUserName"] = "u", ["txtMailServerPassWord"] = "p\"w", ["isEnabled"] = "1" };
            await b.Get(Browser.Web + "/backstage/mail.aspx?ot=ad");
            await b.PostBack(form, "btnSubmit");
            Assert.Equal("添加成功！", b.AlertText);
            var id = Browser.Scalar("web", $"select id from tb_mail where fromAddress='{from}'");
            await b.Get(Browser.Web + $"/backstage/mail.aspx?ot=ed&id={id}");
            Assert.Contains("value=\"p\\\"w\"", b.Html);
            form["txtFromName"] = "新商城";
            form["isEnabled"] = "0";
            await b.PostBack(form, "btnSubmit");
            Assert.Equal("更新成功！", b.AlertText);
            Assert.Equal(0, Convert.ToInt32(Browser.Scalar("web", $"select isEnabled from tb_mail where id={id}")));
            Assert.Equal("p\"w", Browser.Scalar("web", $"select mailServerPassWord from tb_mail where id={id}"));
        }

        [Fact]
        public async Task MailServerListSearchesAndDeletes()
        {
            var b = await Admin();
            var tag = Name();
            Browser.Scalar("web", $"insert into tb_mail(fromAddress,mailDomain,mailDomainPort) values('{tag}@example.com','smtp.{tag}','25')");
            await b.Get(Browser.Web + $"/backstage/mail_list.aspx?t=mailDomain&kw={tag}");
            Assert.Contains($"<td>smtp.{tag}</td>", b.Html);
            var id = Browser.Scalar("web", $"select id from tb_mail where mailDomain='smtp.{tag}'");
            await b.PostBack(new Dictionary<string, string> { ["Item"] = id.ToString() }, "btnDelete");
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_mail where id={id}"));
        }

        [Fact]
        public async Task Right1IsAnEmptyPage()
        {
            var b = new Browser();
            await b.Get(Browser.Web + "/backstage/right1.aspx");
            Assert.Contains("<body>", b.Html);
        }
    }
}
