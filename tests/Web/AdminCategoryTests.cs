using System.Net;

namespace ShopTests.Web
{
    /// <summary>The admin's goods categories: category_list.aspx and category.aspx.</summary>
    public class AdminCategoryTests
    {
        private const string Root = "00000000-0000-0000-0000-000000000000";

        private static string Sql(string sql) => Convert.ToString(Browser.Scalar("web", sql));

        [Fact]
        public async Task TopCategoryIsAddedWithBrandsAndChannelAdsAndEditedFromTheList()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var brand = Sql($"insert into tb_brand(brandName) values('B{u}'); select last_insert_id()");

            await b.Get(Browser.Web + "/backstage/category_list.aspx");
            Assert.Contains($"category.aspx?ot=ad&pid={Root}", b.Html);
            await b.Get(Browser.Web + $"/backstage/category.aspx?ot=ad&pid={Root}");
            Assert.Contains("顶级分类", b.Html);
            Assert.Contains($"value=\"{brand}\" type=\"checkbox\" />B{u}", b.Html);
            var ads = new List<(string, string)>();
            for (var i = 0; i < 8; i++) ads.AddRange(new[] { ("categoryAdAlt", $"alt{i}"), ("categoryAdUrl", $"url{i}") });
            var files = Enumerable.Range(0, 8).Select(i => ("categoryAd", i == 0 ? "left.png" : "", i == 0 ? Browser.Png : Array.Empty<byte>()));
            await b.PostBackWithFiles(new[] { ("txtCategoryName", "C" + u), ("txtSortOrder", "3"), ("isShow", "1"), ("brand", brand), ("txtKeywords", "k"), ("txtaDescription", "d") }.Concat(ads),
                files, "btnSubmit");
            Assert.Contains("添加成功", b.Html);

            var id = Sql($"select id from tb_category where categoryName='C{u}' and parentId='{Root}' and sortOrder=3 and isShow=1");
            var identity = Sql($"select categoryIdentity from tb_category where id='{id}'");
            Assert.Equal(brand, Sql($"select brand from tb_categoryBrand where category={identity}"));
            var images = new[] { "slidesLeft", "slidesOne", "slidesTwo", "categoryOne", "categoryTwo", "categoryThree", "categoryFour", "middle" }.Select(col => Sql($"select {col} from tb_categoryAd where category='{id}'")).ToList();
            Assert.Equal("alt0 url7", Sql($"select concat(slidesLeftAlt,' ',middleUrl) from tb_categoryAd where category='{id}'"));
            Assert.Equal(Browser.Png, (await b.FetchBytes(Browser.Web + images[0])).Body);
            Assert.Equal(HttpStatusCode.OK, (await b.FetchBytes(Browser.Web + images[7])).Status);

            await b.Get(Browser.Web + "/backstage/category_list.aspx?t=categoryName&kw=C" + u);
            Assert.Contains($"category.aspx?ot=ed&id={id}&pid={Root}", b.Html);
            await b.Get(Browser.Web + $"/backstage/category.aspx?ot=ed&id={id}&pid={Root}");
            Assert.Contains($"value=\"C{u}\"", b.Html);
            Assert.Contains($"value=\"{brand}\" type=\"checkbox\" checked=\"checked\"", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["txtCategoryName"] = "D" + u, ["txtSortOrder"] = "4", ["isShow"] = "0", ["txtKeywords"] = "k2", ["txtaDescription"] = "d2" }, "btnSubmit");
            Assert.Contains("更新成功", b.Html);
            Assert.Equal($"D{u} 4 0 k2", Sql($"select concat(categoryName,' ',sortOrder,' ',isShow,' ',keywords) from tb_category where id='{id}'"));
            Assert.Equal("0", Sql($"select count(*) from tb_categoryBrand where category={identity}"));

            await b.Get(Browser.Web + "/backstage/category_list.aspx?t=categoryName&kw=D" + u);
            await b.PostBack(new Dictionary<string, string> { ["Item"] = id }, "btnDelete");
            Assert.Equal("0", Sql($"select count(*) from tb_category where id='{id}'"));
            foreach (var image in images) File.Delete(Browser.WebRootPath(image));
        }

        [Fact]
        public async Task CategoryListShowsTheChildrenOfAParentAndRefusesToDeleteAParentWithChildren()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            await b.Get(Browser.Web + $"/backstage/category.aspx?ot=ad&pid={Root}");
            await b.PostBack(new Dictionary<string, string> { ["txtCategoryName"] = "P" + u, ["txtSortOrder"] = "0", ["isShow"] = "1" }, "btnSubmit");
            var parent = Sql($"select id from tb_category where categoryName='P{u}'");
            await b.Get(Browser.Web + $"/backstage/category.aspx?ot=ad&pid={parent}");
            Assert.Contains($"P{u}", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["txtCategoryName"] = "K" + u, ["txtSortOrder"] = "0", ["isShow"] = "1" }, "btnSubmit");
            Assert.Contains($"category_list.aspx?pid={parent}", b.Html);
            var child = Sql($"select id from tb_category where categoryName='K{u}' and parentId='{parent}' and depth=1");

            await b.Get(Browser.Web + "/backstage/category_list.aspx?pid=" + parent);
            Assert.Contains($"K{u}</a>", b.Html);
            Assert.Contains($"<td>P{u}</td>", b.Html);
            Assert.DoesNotContain($"P{u}</a>", b.Html);

            await b.Get(Browser.Web + "/backstage/category_list.aspx?t=categoryName&kw=P" + u);
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "rptCategory$ctl00$lbtnDelete" });
            Assert.Contains("请先删除下级分类信息", b.Html);
            await b.Get(Browser.Web + "/backstage/category_list.aspx?t=categoryName&kw=P" + u);
            await b.PostBack(new Dictionary<string, string> { ["Item"] = parent }, "btnDelete");
            Assert.Equal("2", Sql($"select count(*) from tb_category where id in ('{parent}','{child}')"));

            await b.Get(Browser.Web + "/backstage/category_list.aspx?pid=" + parent);
            await b.PostBack(new Dictionary<string, string> { ["Item"] = child }, "btnDelete");
            await b.Get(Browser.Web + "/backstage/category_list.aspx?t=categoryName&kw=P" + u);
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "rptCategory$ctl00$lbtnDelete" });
            Assert.Equal("0", Sql($"select count(*) from tb_category where id in ('{parent}','{child}')"));
        }
    }
}
