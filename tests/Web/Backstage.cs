using System.Net;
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
            var form = HiddenFields();
            foreach (var f in fields) form[f.Key] = f.Value;
            form[button] = "x";
            await PostFiles(FormAction().ToString(), form.Select(f => (f.Key, f.Value)), files);
            return Html;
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

        /// <summary>A file under the Web shop's web root (Web/www), by its URL path.</summary>
        public static string WebRootPath(string urlPath)
        {
            return SiteRoot("Web", urlPath);
        }
    }
}
