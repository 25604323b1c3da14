namespace ShopTests.Web
{
    public class AdminLoginTests
    {
        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            var b = new Browser();
            await b.AdminLogin("admin", "wrong");
            Assert.Contains("用户名或密码错误", b.Html);
            Assert.DoesNotContain("frameset", b.Html);
        }

        [Fact]
        public async Task RightPasswordOpensTheFramesetAndTheMenuFromTheDatabase()
        {
            var b = new Browser();
            await b.AdminLogin();
            Assert.EndsWith("/backstage/index.html", b.Url);
            Assert.Contains("src=\"left.aspx\"", b.Html);
            var left = await b.Get(Browser.Web + "/backstage/left.aspx");
            var menuName = (string)Browser.Scalar("web", "select menuName from tb_menu where parentMenu<>0 order by id limit 1");
            Assert.Contains(menuName, left);
            Assert.Contains("target=\"main\"", left);
        }
    }
}
