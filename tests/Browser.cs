using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace ShopTests
{
    /// <summary>
    /// Drives a site as a browser does: keeps the session cookie, follows redirects, and posts a
    /// WebForms page back with its hidden state fields and the button that was pressed.
    /// </summary>
    public partial class Browser
    {
        public const string Web = "http://127.0.0.1:8080";
        public const string WebSite = "http://127.0.0.1:8081";

        private readonly HttpClient http;
        public string Url { get; private set; }
        public string Html { get; private set; }

        public Browser()
        {
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true };
            http = new HttpClient(handler);
        }

        public async Task<string> Get(string url)
        {
            return await Send(new HttpRequestMessage(HttpMethod.Get, url));
        }

        /// <summary>Posts the current page's form back: its hidden fields, the given fields, and the button.</summary>
        public async Task<string> PostBack(IDictionary<string, string> fields, string button = null)
        {
            var form = HiddenFields();
            foreach (var f in fields) form[f.Key] = f.Value;
            if (button != null) form[button] = "x";
            var req = new HttpRequestMessage(HttpMethod.Post, FormAction()) { Content = new FormUrlEncodedContent(form) };
            return await Send(req);
        }

        /// <summary>The current page's hidden inputs (__VIEWSTATE, __EVENTVALIDATION, __MSPVSTATE, ...) by name.</summary>
        public Dictionary<string, string> HiddenFields()
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                var name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                if (name != "") form[name] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            }
            return form;
        }

        /// <summary>Where the current page's form posts to.</summary>
        public Uri FormAction()
        {
            return new Uri(new Uri(Url), WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value));
        }

        /// <summary>A path under a site's web root on this machine (site: "Web" or "WebSite").</summary>
        public static string SiteRoot(string site, string path)
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, site, "www"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, site, "www", path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }

        private async Task<string> Send(HttpRequestMessage req)
        {
            var res = await http.SendAsync(req);
            Url = res.RequestMessage.RequestUri.ToString();
            Html = await res.Content.ReadAsStringAsync();
            Assert.True(res.IsSuccessStatusCode, $"{(int)res.StatusCode} {Url}\n{Html}");
            return Html;
        }

        /// <summary>Logs in to the Web shop's admin with the seeded administrator.</summary>
        public async Task AdminLogin(string user = "admin", string password = "admin")
        {
            await Get(Web + "/backstage/login.html");
            await PostBack(new Dictionary<string, string> { ["txtUserName"] = user, ["txtUserPwd"] = password }, "btnLogin");
        }

        /// <summary>Runs one query on a site's database and returns the first column of the first row.</summary>
        public static object Scalar(string database, string sql)
        {
            using var conn = new MySqlConnection($"Server=127.0.0.1;Port=3307;Database={database};User ID=shop;Password=shop");
            conn.Open();
            using var cmd = new MySqlCommand(sql, conn);
            return cmd.ExecuteScalar();
        }
    }
}
