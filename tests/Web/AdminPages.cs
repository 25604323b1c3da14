using System.Net;
using System.Text;

namespace ShopTests
{
    public partial class Browser
    {
        /// <summary>A 4x4 PNG, for the admin pages' image uploads.</summary>
        public static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAYAAACp8Z5+AAAABGdBTUEAALGPC/xhBQAAAAFzUkdCAK7OHOkAAAAgY0hSTQAAeiYAAICEAAD6AAAAgOgAAHUwAADqYAAAOpgAABdwnLpRPAAAABVJREFUCJlj/M/A8J8BCTAxoAHCAgCD0QIGAddFggAAAABJRU5ErkJggg==");

        /// <summary>
        /// Posts the current page's form back as multipart/form-data, as a browser does for a form with file
        /// inputs: its state fields (__VIEWSTATE, __MSPVSTATE, __EVENTVALIDATION, ...), the given fields (a name
        /// may repeat), the files (an empty FileName and content is a file input left empty) and the button.
        /// </summary>
        public async Task<byte[]> PostBackWithFiles(IEnumerable<(string Name, string Value)> fields, IEnumerable<(string Name, string FileName, byte[] Content)> files, string button)
        {
            var all = HiddenFields().Where(f => f.Key.StartsWith("__")).Select(f => (f.Key, f.Value)).ToList();
            all.AddRange(fields);
            all.Add((button, "x"));
            return await PostFiles(FormAction().ToString(), all, files);
        }

        /// <summary>Posts fields and files as multipart/form-data to a URL; returns the answer's bytes (Html holds it as text).</summary>
        public async Task<byte[]> PostFiles(string url, IEnumerable<(string Name, string Value)> fields, IEnumerable<(string Name, string FileName, byte[] Content)> files)
        {
            var form = new MultipartFormDataContent();
            void Add(string name, byte[] content, string fileName = null)
            {
                var part = new ByteArrayContent(content);
                part.Headers.TryAddWithoutValidation("Content-Disposition", $"form-data; name=\"{name}\"" + (fileName == null ? "" : $"; filename=\"{fileName}\""));
                form.Add(part);
            }
            foreach (var (name, value) in fields) Add(name, Encoding.UTF8.GetBytes(value));
            foreach (var (name, fileName, content) in files) Add(name, content, fileName);
            var res = await http.PostAsync(url, form);
            Url = res.RequestMessage.RequestUri.ToString();
            var bytes = await res.Content.ReadAsByteArrayAsync();
            Html = Encoding.UTF8.GetString(bytes);
            Assert.True(res.IsSuccessStatusCode, $"{(int)res.StatusCode} {Url}\n{Html}");
            return bytes;
        }

        /// <summary>Calls an [AjaxMethod] of a Web.Old_App_Code class as the pages' AjaxPro proxies do; returns the answer's JSON.</summary>
        public Task<string> CallAjaxPro(string type, string method, string jsonArguments)
        {
            return AjaxProCall("/ajaxpro/Web.Old_App_Code." + type + ",Web.ashx", method, jsonArguments);
        }

        /// <summary>GETs a URL of the site (with a Range header if given); returns the status and the body's bytes.</summary>
        public async Task<(HttpStatusCode Status, byte[] Body)> FetchBytes(string url, string range = null)
        {
            var req = new HttpRequestMessage(HttpMethod.Get, url);
            if (range != null) req.Headers.Add("Range", range);
            var res = await http.SendAsync(req);
            return (res.StatusCode, await res.Content.ReadAsByteArrayAsync());
        }

    }
}
