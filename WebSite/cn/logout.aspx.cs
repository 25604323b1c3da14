/*
 * Logs a member out by clearing the memberid and username session entries, then sends a script
 * redirect to index.aspx and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{
    public class logout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["memberid"] = null;
            Session["username"] = null;
            Response.Write("<script language='javascript'>window.location.href='index.aspx';</script>");
            Response.End();
        }
    }
}
