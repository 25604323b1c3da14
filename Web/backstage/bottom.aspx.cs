/*
 * Bottom frame page whose only logic is a session check that sends the whole frameset to the login
 * page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Web.backstage {
    public partial class bottom : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {
            // Both keys must be null to redirect; either one alone lets the page render.
            if (HttpContext.Current.Session["admin_user"] == null && HttpContext.Current.Session["language_version"] == null)
                ClientScript.RegisterStartupScript(this.GetType(), "sJs", "top.location=\"login.html\";", true);
        }
    }
}
