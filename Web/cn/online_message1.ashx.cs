/*
 * Handles a posted online-message form. It checks the submitted verification code against the
 * session, saves the message through OnlineMessageManager, and answers with one digit: "0" when
 * the code does not match, "1" when the message is saved, "2" when saving fails or anything
 * throws. IRequiresSessionState gives the handler session access.
 */
using System.Web;
using System.Web.Services;
using System.Web.SessionState;

namespace Web.cn
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class online_message1 : IHttpHandler, IRequiresSessionState
    {
        protected Models.OnlineMessage om = new Models.OnlineMessage();
        protected BLL.OnlineMessageManager omm = new BLL.OnlineMessageManager();
        public void ProcessRequest(HttpContext context)
        {
            // The code comparison ignores case. If there is no code in the session, ToString
            // throws, and the catch answers "2".
            try
            {
                //验证码验证
                if (string.Compare(context.Request.Form["code"], context.Session["omCheckCode"].ToString(), true) != 0)
                {
                    context.Response.Write("0");
                    return;
                }
                // Signed-in users are recorded by user name, and everyone else under a fixed guest
                // label.
                if (context.Session["user"] != null)
                    om.MessageUser = (context.Session["user"] as Models.User).UserName;
                else
                    om.MessageUser = "游客";
                om.Title = context.Request.Form["title"];
                om.Content = context.Request.Form["content"];
                om.Contact = context.Request.Form["contact"];
                om.MessageIP = new Web.Old_App_Code.ClinetMAC().GetIPAddress();
                om.LanguageVersion = "zh-CN";
                if (omm.AddOnlineMessage(om))
                    context.Response.Write("1");
                else
                    context.Response.Write("2");
            }
            catch
            {
                context.Response.Write("2");
            }
        }

        public bool IsReusable
        {
            get
            {
                // The handler is not reusable, so each request gets a fresh instance and the om
                // field is never shared between requests.
                return false;
            }
        }
    }
}
