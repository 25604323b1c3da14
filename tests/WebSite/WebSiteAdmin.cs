using System.Net;
using System.Text.RegularExpressions;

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

        /// <summary>The current form's values as a browser posts them: text, password and hidden inputs, the checked
        /// boxes and radios, the selected (or first) option of each list and the text areas.</summary>
        public Dictionary<string, string> FormValues()
        {
            var form = new Dictionary<string, string>();
            string Attr(string tag, string name) => Regex.Match(tag, "\\b" + name + "=[\"']([^\"']*)[\"']").Groups[1].Value;
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                string name = Attr(m.Value, "name"), type = Attr(m.Value, "type").ToLower();
                if (name == "" || type is "submit" or "image" or "button" or "file" || (type is "checkbox" or "radio" && !m.Value.Contains("checked"))) continue;
                form[name] = WebUtility.HtmlDecode(type is "checkbox" or "radio" && Attr(m.Value, "value") == "" ? "on" : Attr(m.Value, "value"));
            }
            foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n');
            foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(m.Groups[2].Value, "<option([^>]*)>([^<]*)</option>");
                var chosen = options.FirstOrDefault(o => o.Groups[1].Value.Contains("selected")) ?? options.FirstOrDefault();
                if (chosen != null) form[m.Groups[1].Value] = WebUtility.HtmlDecode(chosen.Groups[1].Value.Contains("value=") ? Attr(chosen.Value, "value") : chosen.Groups[2].Value);
            }
            return form;
        }

        /// <summary>Posts the form as a browser does with the given fields changed (a null value leaves the field out,
        /// as an unchecked box), pressing the button, or the image button when its name ends with ".x".</summary>
        public Task<string> Submit(string button, Dictionary<string, string> changes = null)
        {
            var form = FormValues();
            foreach (var c in changes ?? new Dictionary<string, string>())
                if (c.Value == null) form.Remove(c.Key); else form[c.Key] = c.Value;
            if (!button.EndsWith(".x")) return PostBack(form, button);
            form[button] = "1";
            form[button[..^2] + ".y"] = "1";
            return PostBack(form);
        }

        /// <summary>A path under the gift-card site's web root (WebSite/www) on this machine.</summary>
        public static string WebSiteRoot(string path = "")
        {
            return SiteRoot("WebSite", path);
        }
    }
}
