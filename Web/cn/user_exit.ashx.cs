using System.Web;
using System.Web.Services;
using System.Web.SessionState;

namespace Web.cn
{
    /// <summary>
    /// 会员退出
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class user_exit : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Session.Remove("user");
            context.Response.Redirect("/cn/index.html");
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
