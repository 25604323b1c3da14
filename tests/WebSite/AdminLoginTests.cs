namespace ShopTests.WebSite
{
    public class AdminLoginTests
    {
        /// <summary>
        /// Signs in at /admin/login.aspx. Without a given captcha the code is read off the captcha image;
        /// a misread one is refused as a person's would be, and the sign-in is tried again.
        /// </summary>
        private static async Task Login(Browser b, string user, string password, string captcha = null)
        {
            for (int i = 0; i < 6; i++)
            {
                await b.Get(Browser.WebSite + "/admin/login.aspx");
                string code = captcha ?? await b.ReadCaptcha(Browser.WebSite + "/checkcode.aspx");
                await b.PostBack(new Dictionary<string, string>
                {
                    ["txtName"] = user, ["txtPwd"] = password, ["txtCheckCode"] = code, ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1"
                });
                if (captcha != null || !b.Html.Contains("验证码错误")) return;
            }
        }

        [Fact]
        public async Task WrongCaptchaIsRefused()
        {
            var b = new Browser();
            await Login(b, "admin", "admin", "x");
            Assert.Contains("验证码错误", b.Html);
            Assert.Contains("window.top.location.href", await b.Get(Browser.WebSite + "/admin/left.aspx"));
        }

        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            var b = new Browser();
            await Login(b, "admin", "wrong");
            Assert.Contains("用户名或密码错误", b.Html);
            Assert.DoesNotContain("frameset", b.Html);
        }

        [Fact]
        public async Task RightPasswordOpensTheFramesetAndTheMenuOfTheAdministratorsRights()
        {
            var b = new Browser();
            await Login(b, "admin", "admin");
            Assert.EndsWith("/admin/index.html", b.Url);
            Assert.Contains("src=\"left.aspx\"", b.Html);
            var left = await b.Get(Browser.WebSite + "/admin/left.aspx");
            var right = (string)Browser.Scalar("website", "select Description from tbRule where Name='Card_Query'");
            Assert.Contains(">" + right + "</a>", left);
            Assert.Contains("target=\"main\"", left);
        }
    }
}
