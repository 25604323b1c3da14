namespace ShopTests.Web
{
    /// <summary>The admin's plain list pages: brand_list, logistics_company_list and delivery_way_list, with PageListNo's pager.</summary>
    public class AdminListTests
    {
        private static string Sql(string sql) => Convert.ToString(Browser.Scalar("web", sql));

        [Fact]
        public async Task BrandListSearchesAndPagesAndItsDeleteRemovesTheLogoAndStepsBackFromAnEmptiedLastPage()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var logo = $"/cn/brand_{u}.png";
            File.WriteAllBytes(Browser.WebRootPath(logo), Browser.Png);
            var ids = new[] { "a", "b", "c" }.Select(n => Sql($"insert into tb_brand(brandName,brandLogo,sortOrder) values('{n}{u}','{(n == "c" ? logo : "")}',0); select last_insert_id()")).ToList();

            await b.Get(Browser.Web + $"/backstage/brand_list.aspx?t=brandName&kw={u}&ps=2&or=brandName&ot=0");
            Assert.Contains("总记录数：<strong>3</strong>共2页", b.Html);
            Assert.Contains($"a{u}", b.Html);
            Assert.Contains($"b{u}", b.Html);
            Assert.DoesNotContain($"c{u}", b.Html);
            Assert.Contains($"<a href=\"?p=2&t=brandName&kw={u}&ps=2&or=brandName&ot=0\">2</a>", b.Html);

            await b.Get(Browser.Web + $"/backstage/brand_list.aspx?p=2&t=brandName&kw={u}&ps=2&or=brandName&ot=0");
            Assert.Contains($"c{u}", b.Html);
            Assert.Equal(System.Net.HttpStatusCode.OK, (await b.FetchBytes(Browser.Web + logo)).Status);
            await b.PostBack(new Dictionary<string, string> { ["Item"] = ids[2] }, "btnDelete");
            Assert.Contains("p=1", b.Url);
            Assert.Contains("总记录数：<strong>2</strong>共1页", b.Html);
            Assert.Equal("0", Sql($"select count(*) from tb_brand where id={ids[2]}"));
            Assert.False(File.Exists(Browser.WebRootPath(logo)));

            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "rptBrand$ctl00$lbtnDelete" });
            await b.PostBack(new Dictionary<string, string> { ["Item"] = ids[1] }, "btnDelete");
            Assert.Equal("0", Sql($"select count(*) from tb_brand where brandName like '%{u}'"));
        }

        [Fact]
        public async Task BrandListPageLinksKeepASearchWordWithAnAmpersandWhole()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            foreach (var n in new[] { $"a{u}&x", $"b{u}&x", $"c{u}&x", $"d{u}" })
                Sql($"insert into tb_brand(brandName,brandLogo,sortOrder) values('{n}','',0)");
            await b.Get(Browser.Web + $"/backstage/brand_list.aspx?t=brandName&kw={Uri.EscapeDataString(u + "&x")}&ps=2&or=brandName&ot=0");
            Assert.Contains("总记录数：<strong>3</strong>共2页", b.Html);
            var next = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(b.Html, "<a href=\"([^\"]*)\">2</a>").Groups[1].Value);
            await b.Get(Browser.Web + "/backstage/brand_list.aspx" + next);
            Assert.Contains("总记录数：<strong>3</strong>共2页", b.Html);
            Assert.Contains($"c{u}", b.Html);
            Assert.DoesNotContain($"d{u}", b.Html);
        }

        [Fact]
        public async Task ListPagesOpenedByAnotherAdministratorLeaveThisOnesBrandListPostable()
        {
            var u = Guid.NewGuid().ToString("N")[..8];
            var id = Sql($"insert into tb_brand(brandName,brandLogo,sortOrder) values('d{u}','',0); select last_insert_id()");
            var b = new Browser();
            await b.AdminLogin();
            await b.Get(Browser.Web + "/backstage/logistics_company_list.aspx");
            await b.Get(Browser.Web + $"/backstage/brand_list.aspx?t=brandName&kw={u}");
            var other = new Browser();
            await other.AdminLogin();
            await other.Get(Browser.Web + "/backstage/article_list.aspx");
            await b.PostBack(new Dictionary<string, string> { ["Item"] = id }, "btnDelete");
            Assert.Equal("0", Sql($"select count(*) from tb_brand where id={id}"));
        }

        [Fact]
        public async Task ListPagesSendAVisitorWithoutLoginToTheLoginAndDeleteNothingForHim()
        {
            var u = Guid.NewGuid().ToString("N")[..8];
            var rows = new[]
            {
                ("brand_list", "tb_brand", Sql($"insert into tb_brand(brandName,brandLogo,sortOrder) values('v{u}','',0); select last_insert_id()")),
                ("logistics_company_list", "tb_logisticsCompany", Sql($"insert into tb_logisticsCompany(logisticsCompanyName) values('v{u}'); select last_insert_id()")),
                ("delivery_way_list", "tb_deliveryWay", Sql($"insert into tb_deliveryWay(deliveryWayName,sortOrder) values('v{u}',0); select last_insert_id()")),
            };
            foreach (var (page, table, id) in rows)
            {
                var visitor = new Browser();
                await visitor.Get(Browser.Web + $"/backstage/{page}.aspx");
                Assert.Equal("<script type=\"text/javascript\">top.location=\"login.html\";</script>", visitor.Html);
                await visitor.PostBack(new Dictionary<string, string> { ["Item"] = id }, "btnDelete");
                Assert.Equal("1", Sql($"select count(*) from {table} where id={id}"));
                Sql($"delete from {table} where id={id}");
            }
        }

        [Fact]
        public async Task LogisticsCompanyListSearchesSortsAndDeletes()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var first = Sql($"insert into tb_logisticsCompany(logisticsCompanyName,logisticsCompanyUrl,sortOrder) values('x{u}','http://x.example',1); select last_insert_id()");
            var second = Sql($"insert into tb_logisticsCompany(logisticsCompanyName,logisticsCompanyUrl,sortOrder) values('y{u}','http://y.example',2); select last_insert_id()");

            await b.Get(Browser.Web + $"/backstage/logistics_company_list.aspx?t=logisticsCompanyName&kw={u}&or=sortOrder&ot=1");
            Assert.True(b.Html.IndexOf($"y{u}") < b.Html.IndexOf($"x{u}"));
            Assert.Contains("http://x.example", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "rptLogisticsCompany$ctl00$lbtnDelete" });
            Assert.Equal("0", Sql($"select count(*) from tb_logisticsCompany where id={second}"));
            Assert.Contains($"x{u}", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["Item"] = first }, "btnDelete");
            Assert.DoesNotContain($"x{u}", b.Html);
            Assert.Equal("0", Sql($"select count(*) from tb_logisticsCompany where id={first}"));
        }

        [Fact]
        public async Task DeliveryWayListShowsTheDefaultLogisticsCompanyAndDeletes()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var company = Sql($"insert into tb_logisticsCompany(logisticsCompanyName) values('L{u}'); select last_insert_id()");
            var way = Sql($"insert into tb_deliveryWay(deliveryWayName,defaultLogisticsCompany,sortOrder) values('W{u}',{company},-1000); select last_insert_id()");

            await b.Get(Browser.Web + "/backstage/delivery_way_list.aspx?or=sortOrder&ot=0");
            Assert.Contains($"<td>W{u}</td>\n<td>L{u}</td>", b.Html.Replace("\r", ""));
            await b.PostBack(new Dictionary<string, string> { ["Item"] = way }, "btnDelete");
            Assert.DoesNotContain($"W{u}", b.Html);
            Assert.Equal("0", Sql($"select count(*) from tb_deliveryWay where id={way}"));
            Sql($"delete from tb_logisticsCompany where id={company}");
        }
    }
}
