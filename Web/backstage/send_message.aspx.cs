using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Web.backstage
{
    public partial class send_message : System.Web.UI.Page
    {
        protected Models.OutBox ob = new Models.OutBox();
        protected BLL.OutBoxManager obm = new BLL.OutBoxManager();
        protected BLL.InBoxManager ibm = new BLL.InBoxManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            AjaxPro.Utility.RegisterTypeForAjax(typeof(BLL.UserManager));
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["ir"] != null && Request.QueryString["id"] != null)
                    OutBoxBind();
            }
        }

        /// <summary>
        /// 获得上一页
        /// </summary>
        public StringBuilder GetBcakLocation()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                if (Request.QueryString["t"] != null)
                {
                    if (Request.QueryString["t"] == "ib")
                        result.Append("location.href='in_box.aspx';");
                    else
                        result.Append("location.href='out_box.aspx';");
                }
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// 获得头部
        /// </summary>
        public StringBuilder GetTitle()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                if (Request.QueryString["ir"] != null && Request.QueryString["id"] != null)
                    result.Append("回复消息");
                else
                    result.Append("发送消息");
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// OutBoxBind
        /// </summary>
        private void OutBoxBind()
        {
            try
            {
                if (Convert.ToInt32(Request.QueryString["ir"]) == 0)
                    ibm.ModifyInBoxReadById(Convert.ToInt32(Request.QueryString["id"])); 
                DataTable dt = ibm.GetInBoxById(Convert.ToInt32(Request.QueryString["id"]));
                if (dt.Rows.Count > 0)
                {
                    txtAddressee.Value = dt.Rows[0]["sender"].ToString();
                    txtAddressee.Attributes.Add("readonly", "readonly");
                    txtTitle.Value = dt.Rows[0]["title"].ToString();
                    txtaContent.Value = dt.Rows[0]["content"].ToString();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// btnSubmit_Click 发送按钮
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string url = HttpContext.Current.Request.Url.PathAndQuery; //当前页面地址
            try
            {
                ob.Sender = "管理员";
                ob.Addressee = txtAddressee.Value;
                ob.Title = txtTitle.Value;
                ob.Content = txtaContent.Value;
                ob.LanguageVersion = Session["language_version"].ToString();
                if (obm.SendEmail(ob))
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>" + "alert(\"发送成功！\");" + "location.href=\"out_box.aspx\";" + "</script>");
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>" + "alert(\"发送失败！\");" + "</script>");
            }
            catch
            {
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>" + "alert(\"发送失败！\");" + "</script>");
            }
        }
    }
}
