namespace ShopTests
{
    public partial class Browser
    {
        /// <summary>
        /// Signs in to the gift-card site's admin at /admin/login.aspx, reading the captcha off its image;
        /// a misread one is refused as a person's would be, and the sign-in is tried again.
        /// </summary>
        public async Task WebSiteAdminLogin(string user = "admin", string password = "admin")
        {
            for (int i = 0; i < 6; i++)
            {
                await Get(WebSite + "/admin/login.aspx");
                string code = await ReadCaptcha(WebSite + "/checkcode.aspx");
                await PostBack(new Dictionary<string, string>
                {
                    ["txtName"] = user, ["txtPwd"] = password, ["txtCheckCode"] = code, ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1"
                });
                if (!Html.Contains("验证码错误")) break;
            }
            Assert.EndsWith("/admin/index.html", Url);
        }
    }
}
