using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Web.cn.member_center
{
    public partial class out_box : System.Web.UI.Page
    {
        protected BLL.OutBoxManager obm = new BLL.OutBoxManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["user"] == null)
                Response.Redirect("/cn/web_login.html?ru=" + HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null && obm.GetOutBoxBySender((Session["user"] as Models.User).UserName).Select("id=" + Convert.ToInt32(Request.QueryString["id"])).Length > 0)
                {
                    if (obm.DeleteOutBox(Convert.ToInt32(Request.QueryString["id"])))
                        Response.Redirect("out_box.html");
                }
                rptOutBoxBind();
            }
        }

        /// <summary>
        /// rptOutBoxBind 消息盒
        /// </summary>
        private void rptOutBoxBind()
        {
            try
            {
                if (Session["user"] != null)
                {
                    rptOutBox.DataSource = obm.GetOutBoxBySender((Session["user"] as Models.User).UserName).DefaultView;
                    rptOutBox.DataBind();
                }
            }
            catch
            { }
        }
    }
}
