/*
 * Sends every request for this page straight on to cn/index.aspx from the load handler, so the
 * page renders no content of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite
{
    public class _Default : System.Web.UI.Page, IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Redirect("cn/index.aspx");
        }
    }
}
