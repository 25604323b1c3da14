/*
 * Echoes the posted "id" form field, HTML-encoded, when the session holds a "user" entry, and
 * writes "0" otherwise.
 */
using System.Web;
using System.Web.Services;
namespace Web.cn
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class points_for : System.Web.IHttpHandler,System.Web.SessionState.IRequiresSessionState
    {
        public void ProcessRequest(System.Web.HttpContext context)
        {
            // Session is only populated here because the class implements IRequiresSessionState.
            if (context.Session["user"] == null)
                context.Response.Write("0");
            else
                context.Response.Write(HttpUtility.HtmlEncode(context.Request.Form["id"]));

        }
        public bool IsReusable
        {
            // Returning false makes ASP.NET use a fresh handler instance for each request.
            get { return false; }
        }
    }
}
