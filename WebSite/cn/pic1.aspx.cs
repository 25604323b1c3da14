/*
 * Declares a page with an image and two buttons but gives Page_Load an empty body, so the
 * code-behind adds no server-side behaviour on any request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace WebSite.cn
{
    public class pic1 : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Image Image1;
        protected Button Button1;
        protected Button Button2;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
