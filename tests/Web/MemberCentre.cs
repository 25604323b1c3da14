using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace ShopTests
{
    public partial class Browser
    {
        /// <summary>Creates a member whose password is stored as DataEncryption.MD5Encrypt stores it; returns its id.</summary>
        public static int NewMember(string userName, string password)
        {
            var pwd = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(password)));
            return Convert.ToInt32(Scalar("web", $"insert into tb_user(userRank,userName,userPwd,email) values(1,'{userName}','{pwd}','{userName}@example.com'); select last_insert_id()"));
        }

        /// <summary>Logs a member in through /cn/login.ashx, reading the captcha off /code.aspx as a person would.</summary>
        public async Task LoginMember(string userName, string password)
        {
            var answer = "";
            for (var i = 0; i < 5 && !answer.Contains(userName); i++)
            {
                var code = await ReadCaptcha(Web + "/code.aspx?ml=" + i);
                answer = await PostFields(Web + "/cn/login.ashx", new Dictionary<string, string> { ["userName"] = userName, ["userPwd"] = password, ["code"] = code });
            }
            Assert.Contains(userName, answer);
        }

        /// <summary>Posts form fields to a handler as the pages' scripts do; returns its answer.</summary>
        public async Task<string> PostFields(string url, IDictionary<string, string> fields)
        {
            return await Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(fields) });
        }

        /// <summary>Where a visitor without a session is sent: the Location of the page's redirect.</summary>
        public static async Task<string> RedirectOf(string url)
        {
            using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            var res = await client.GetAsync(url);
            Assert.Equal(HttpStatusCode.Found, res.StatusCode);
            return res.Headers.Location.OriginalString;
        }
    }
}
