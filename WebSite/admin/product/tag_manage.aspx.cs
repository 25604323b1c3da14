/*
 * Code-behind for an admin page: it declares the page's head and form controls, and its load
 * handler does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.product
{
    public class tag_manage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
