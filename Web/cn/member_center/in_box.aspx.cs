/*
 * Shows the signed-in user's inbox messages in a repeater. Visitors without a session user are
 * sent to the login page with a return address. On first load, a message id in the query string is
 * deleted only if it is among that user's own inbox rows. Then the list is bound.
 */
using BLL;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Web.cn.member_center
{
    public partial class in_box : System.Web.UI.Page
    {
        #region 页面加载
        //页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every "aspx" in the path and query becomes "html", so /cn/member_center/in_box.aspx
            // returns as in_box.html.
            if (HttpContext.Current.Session["user"] == null)
                Response.Redirect("/cn/web_login.html?ru=" + HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
            // Redirecting after a delete drops the id from the URL, so reloading does not repeat
            // it.
            if (!IsPostBack)
            {
                //根据删除标识删除短信
                if (Request.QueryString["id"] != null && ibm.GetInBoxByAddressee((Session["user"] as Models.User).UserName).Select("id=" + Convert.ToInt32(Request.QueryString["id"])).Length > 0)
                    if (ibm.DeleteInBox(Convert.ToInt32(Request.QueryString["id"])))
                        Response.Redirect("/cn/member_center/in_box.html");
                rptInBoxBind();
            }
        }
        #endregion

        #region 绑定列表
        private void rptInBoxBind()
        {
            // Any failure while loading or binding is swallowed, and the repeater is simply left
            // unbound.
            try
            {
                if (Session["user"] != null)
                {
                    //绑定短信列表
                    rptInBox.DataSource = ibm.GetInBoxByAddressee((Session["user"] as Models.User).UserName).DefaultView;
                    rptInBox.DataBind();
                }
            }
            catch
            { }
        }
        #endregion

        /// <summary>
        /// One manager per page instance serves both the delete check and the binding.
        /// </summary>
        protected InBoxManager ibm = new InBoxManager();
    }
}
