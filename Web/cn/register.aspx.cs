/*
 * Code-behind for the Chinese registration page; its Page_Load is empty, so the page's behaviour
 * comes from its markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Models;
using BLL;

namespace Web.cn
{
    /// <summary>
    ///register 的摘要说明
    /// </summary>
    public partial class register1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
