using System.Net;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;

namespace ShopTests
{
    public partial class Browser
    {
        /// <summary>Posts the current page's form back as multipart/form-data (a form with file inputs):
        /// its hidden fields, the given fields, the files in the order given (an empty file name is an
        /// input left empty), and the button.</summary>
        public async Task<string> PostBackFiles(IDictionary<string, string> fields, string button, params (string Name, string FileName, byte[] Data)[] files)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                var name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                if (name != "") form[name] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            }
            foreach (var f in fields) form[f.Key] = f.Value;
            form[button] = "x";
            var content = new MultipartFormDataContent();
            foreach (var f in form) content.Add(new StringContent(f.Value), f.Key);
            foreach (var file in files)
            {
                var part = new ByteArrayContent(file.Data);
                part.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = $"\"{file.Name}\"", FileName = $"\"{file.FileName}\"" };
                part.Headers.ContentType = new MediaTypeHeaderValue(file.FileName == "" ? "application/octet-stream" : "image/jpeg");
                content.Add(part);
            }
            var action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return await Send(new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(Url), action)) { Content = content });
        }

        /// <summary>The message of the alert() that a page registers after a save (its "defer" startup script), or "".</summary>
        public string AlertText => Regex.Match(Html, "defer>[^<]*?alert\\(\"([^\"]*)\"\\)").Groups[1].Value;

        /// <summary>Calls an [AjaxMethod] as the AjaxPro script of a page does; returns {"value":...,"error":...}.</summary>
        public async Task<string> AjaxProCall(string path, string method, string jsonArguments)
        {
            var req = new HttpRequestMessage(HttpMethod.Post, Web + path) { Content = new StringContent(jsonArguments, System.Text.Encoding.UTF8, "application/json") };
            req.Headers.Add("X-AjaxPro-Method", method);
            return await Send(req);
        }

        /// <summary>A file under the Web shop's web root (003_Web/www), by its URL path.</summary>
        public static string WebRootPath(string urlPath)
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "003_Web", "www"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "003_Web", "www", urlPath.TrimStart('/'));
        }
    }
}
