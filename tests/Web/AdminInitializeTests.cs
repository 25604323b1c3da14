namespace ShopTests.Web
{
    /// <summary>Backstage: initialize.ashx wipes the shop's business data and empties the upload folders.</summary>
    public class AdminInitializeTests
    {
        [Fact]
        public async Task InitializeWipesTheShopForASuperAdministratorOnlyButKeepsAdminsMenuAndSystemArticleTypes()
        {
            var name = "t" + Guid.NewGuid().ToString("N")[..10];
            var folder = Browser.WebRootPath("/cn/frend_link_logo");
            var placeholders = Directory.GetFiles(Browser.WebRootPath("/cn"), ".gitkeep", SearchOption.AllDirectories);
            var logo = Path.Combine(folder, name + ".png");
            File.WriteAllBytes(logo, new byte[] { 1 });
            Browser.Scalar("web", $"insert into tb_frendLink(linkName,linkLogo) values('{name}','/cn/frend_link_logo/{name}.png')");
            Browser.NewMember(name, "pw");
            try
            {
                var b = new Browser();
                await b.Get(Browser.Web + "/backstage/initialize.ashx");
                Assert.EndsWith("/backstage/login.html", b.Url);
                Assert.True(File.Exists(logo));
                await b.AdminLogin();
                await b.Get(Browser.Web + "/backstage/initialize.ashx");
                Assert.EndsWith("/backstage/index.html", b.Url);
                Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_frendLink"));
                Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_user"));
                Assert.False(File.Exists(logo));
                Assert.True(Directory.Exists(folder));
                Assert.Equal(10L, Browser.Scalar("web", "select count(*) from tb_articleType where typeIdentity between 1 and 8 or typeIdentity in (20, 21)"));
                await b.Get(Browser.Web + "/backstage/left.aspx");
                Assert.Contains("admin_list.aspx", b.Html);
            }
            finally
            {
                foreach (var p in placeholders.Where(p => !File.Exists(p))) File.WriteAllBytes(p, Array.Empty<byte>());
            }
        }
    }
}
