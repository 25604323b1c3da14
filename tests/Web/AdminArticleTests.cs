namespace ShopTests.Web
{
    /// <summary>Backstage: article types, articles, job postings and applications.</summary>
    public class AdminArticleTests
    {
        // The system article types that db/web.sql seeds: 帮助中心 (typeIdentity 1) and 资讯中心 (20).
        private const string HelpCentre = "A0000000-0000-0000-0000-000000000001";
        private const string NewsCentre = "A0000000-0000-0000-0000-000000000020";

        private static string Name() => "t" + Guid.NewGuid().ToString("N")[..10];

        private static async Task<Browser> Admin()
        {
            var b = new Browser();
            await b.AdminLogin();
            return b;
        }

        /// <summary>A type under a parent, as pro_articleTypeAdd files it (there is no page to add types).</summary>
        private static string NewType(string parent, string name)
        {
            var id = Guid.NewGuid().ToString().ToUpper();
            Browser.Scalar("web", $"call pro_articleTypeAdd('{id}','{parent}','{name}',0,'','',1,'zh-CN')");
            return id;
        }

        [Fact]
        public async Task ArticleTypeListShowsTheTreeAndDeletesOnlyLeaves()
        {
            var b = await Admin();
            await b.Get(Browser.Web + "/backstage/article_type_list.aspx");
            var system = System.Text.RegularExpressions.Regex.Match(b.Html, "<tr>((?!</tr>).)*>帮助中心</a>.*?</tr>", System.Text.RegularExpressions.RegexOptions.Singleline).Value;
            Assert.Contains("article_list.aspx?atId=" + HelpCentre, system);
            Assert.DoesNotContain("name=\"Item\"", system);

            var tag = Name();
            var parent = NewType(NewsCentre, tag + "父");
            var child = NewType(parent, tag + "子");
            await b.Get(Browser.Web + $"/backstage/article_type_list.aspx?pid={NewsCentre}&t=typeName&kw={tag}");
            Assert.Contains(tag + "父</a>", b.Html);
            Assert.Contains("<td>资讯中心</td>", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["Item"] = parent }, "btnDelete");
            Assert.Equal(2L, Browser.Scalar("web", $"select count(*) from tb_articleType where typeName like '{tag}%'"));

            await b.Get(Browser.Web + $"/backstage/article_type_list.aspx?pid={parent}");
            Assert.Contains(tag + "子</a>", b.Html);
            Assert.Contains($"pid={NewsCentre.ToLower()}", b.Html.ToLower());
            await b.PostBack(new Dictionary<string, string> { ["Item"] = child }, "btnDelete");
            await b.Get(Browser.Web + $"/backstage/article_type_list.aspx?pid={NewsCentre}");
            await b.PostBack(new Dictionary<string, string> { ["Item"] = parent }, "btnDelete");
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_articleType where typeName like '{tag}%'"));
        }

        [Fact]
        public async Task ArticleFormAddsAndEditsUnderAType()
        {
            var b = await Admin();
            var title = Name();
            await b.Get(Browser.Web + $"/backstage/article.aspx?ot=ad&atId={HelpCentre}");
            Assert.Contains("<option value=\"1\"  selected='selected'>帮助中心</option>", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["txtArticleTilte"] = title, ["articleType"] = "5", ["txtAuthor"] = "编辑", ["isShow"] = "1", ["fckArticleContent"] = "<p>正文</p>", ["txtKeywords"] = "k", ["txtaDescription"] = "d" }, "btnSubmit");
            Assert.Equal("添加成功！", b.AlertText);
            var id = Convert.ToInt32(Browser.Scalar("web", $"select id from tb_article where articleTilte='{title}'"));
            Assert.True(id > 37, "new articles must not take the system ids 1-15, 36, 37");

            await b.Get(Browser.Web + $"/backstage/article.aspx?ot=ed&id={id}&atId={HelpCentre}");
            Assert.Contains("&lt;p&gt;正文&lt;/p&gt;</textarea>", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["txtArticleTilte"] = title + "改", ["articleType"] = "21", ["txtAuthor"] = "编辑", ["isShow"] = "0", ["fckArticleContent"] = "<p>新</p>", ["txtKeywords"] = "k", ["txtaDescription"] = "d" }, "btnSubmit");
            Assert.Equal("更新成功！", b.AlertText);
            await b.Get(Browser.Web + $"/backstage/article_list.aspx?atId={NewsCentre}&t=articleTilte&kw={title}");
            Assert.Contains($"<td>{title}改</td>", b.Html);
            Assert.Contains("<td>促销活动</td>", b.Html);
            await b.Get(Browser.Web + $"/backstage/article_list.aspx?atId={HelpCentre}&t=articleTilte&kw={title}");
            Assert.DoesNotContain($"<td>{title}", b.Html);
        }

        [Fact]
        public async Task ArticleListSortsPagesAndDeletes()
        {
            var b = await Admin();
            var tag = Name();
            Browser.Scalar("web", $"insert into tb_article(articleTilte,articleType,clickCount) values('{tag}a',2,5),('{tag}b',3,9)");
            await b.Get(Browser.Web + $"/backstage/article_list.aspx?atId={HelpCentre}&t=articleTilte&kw={tag}&or=clickCount&ot=1&ps=1");
            Assert.Contains("总记录数：<strong>2</strong>共2页", b.Html);
            Assert.Contains(tag + "b<", b.Html);
            await b.Get(Browser.Web + $"/backstage/article_list.aspx?atId={HelpCentre}&t=articleTilte&kw={tag}&or=clickCount&ot=1&ps=1&p=2");
            Assert.Contains(tag + "a<", b.Html);
            var id = Browser.Scalar("web", $"select id from tb_article where articleTilte='{tag}a'");
            await b.PostBack(new Dictionary<string, string> { ["Item"] = id.ToString() }, "btnDelete");
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_article where articleTilte='{tag}a'"));
            Assert.Contains(tag + "b<", b.Html);
        }

        [Fact]
        public async Task RecruitmentListSearchesAndDeletes()
        {
            var b = await Admin();
            var tag = Name();
            Browser.Scalar("web", $"insert into tb_recruitment(jobTitle,workAddress,recruitmentCount,startDate,endDate) values('{tag}甲','上海',2,'2026-01-01','2026-06-30'),('{tag}乙','北京',8,'2026-01-01','2026-06-30')");
            await b.Get(Browser.Web + $"/backstage/recruitment_list.aspx?t=jobTitle&kw={tag}&or=recruitmentCount&ot=1");
            Assert.True(b.Html.IndexOf(tag + "乙") < b.Html.IndexOf(tag + "甲"));
            Assert.Contains("<td>2026-06-30</td>", b.Html);
            var id = Browser.Scalar("web", $"select id from tb_recruitment where jobTitle='{tag}乙'");
            await b.PostBack(new Dictionary<string, string> { ["Item"] = id.ToString() }, "btnDelete");
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_recruitment where id={id}"));
            Assert.Contains(tag + "甲", b.Html);
        }

        [Fact]
        public async Task ApplicationShowsTheApplicantAndThePosting()
        {
            var b = await Admin();
            var tag = Name();
            Browser.Scalar("web", $"insert into tb_recruitment(jobTitle) values('{tag}')");
            var rid = Browser.Scalar("web", $"select id from tb_recruitment where jobTitle='{tag}'");
            Browser.Scalar("web", $"call pro_applyingforaJobAdd({rid},'张三',28,0,'杭州','本科','会计','13800000000','z@example.com','<b>三年</b>','','zh-CN')");
            var id = Browser.Scalar("web", $"select id from tb_applyingforaJob where recruitment={rid}");
            await b.Get(Browser.Web + $"/backstage/applyingfora_job.aspx?id={id}&rid={rid}");
            Assert.Contains($"<td>{tag}</td>", b.Html);
            Assert.Contains("<td>女</td>", b.Html);
            Assert.Contains("&lt;b&gt;三年&lt;/b&gt;", b.Html);
            Assert.Contains($"applyingfora_job_list.aspx?rid={rid}", b.Html);
        }

        [Fact]
        public async Task ApplicationListShowsAPostingsApplicationsAndDeletes()
        {
            var b = await Admin();
            var tag = Name();
            Browser.Scalar("web", $"insert into tb_recruitment(jobTitle) values('{tag}')");
            var rid = Browser.Scalar("web", $"select id from tb_recruitment where jobTitle='{tag}'");
            Browser.Scalar("web", $"call pro_applyingforaJobAdd({rid},'{tag}甲',28,1,'','','','','','','','zh-CN')");
            Browser.Scalar("web", $"call pro_applyingforaJobAdd({rid}+100000,'{tag}乙',28,1,'','','','','','','','zh-CN')");
            var id = Browser.Scalar("web", $"select id from tb_applyingforaJob where recruitment={rid}");
            await b.Get(Browser.Web + $"/backstage/recruitment_list.aspx?t=jobTitle&kw={tag}");
            Assert.Contains($"applyingfora_job_list.aspx?rid={rid}", b.Html);
            await b.Get(Browser.Web + $"/backstage/applyingfora_job_list.aspx?rid={rid}");
            Assert.Contains($"<a href=\"applyingfora_job.aspx?id={id}&rid={rid}\">{tag}甲</a>", b.Html);
            Assert.DoesNotContain(tag + "乙", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "rptApplyingforaJob$ctl00$lbtnDelete" });
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_applyingforaJob where id={id}"));
        }
    }
}
