using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Models;
using BLL;
using System.Text;
using Web.Old_App_Code;


namespace Web.backstage
{
    public partial class group_send_message : System.Web.UI.Page
    {
        protected UserManager um = new UserManager();
        protected OutBox ob = new OutBox();
        protected OutBoxManager obm = new OutBoxManager();

        protected void Page_Load(object sender, EventArgs e)
        {

            if(HttpContext.Current.Session["admin_user"]==null || HttpContext.Current.Session["language_version"]==null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
        }

        /// <summary>
        /// 绑定收件人
        /// </summary>
        protected StringBuilder UserBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dt = um.GetAllUserEmailByLanguageVersion(Session["language_version"].ToString());

                foreach (DataRow dr in dt.Rows)
                {
                    sb.AppendLine("<option value=\"" + HttpUtility.HtmlEncode(dr["userName"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["userName"].ToString()) + "</option>");
                }

            }
            catch
            {

            }
            return sb;
        }

        public StringBuilder GetBcakLocation()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                if (Request.QueryString["t"] != null)
                {
                    if (Request.QueryString["t"] == "ib")
                        sb.Append("location.href='in_box.aspx';");
                    else
                        sb.Append("location.href='out_box.aspx';");
                }
            }
            catch
            {

            }

            return sb;
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string _url = HttpContext.Current.Request.Url.PathAndQuery;
            try
            {
                ob.Sender = "管理员";
                ob.Title = this.txtTitle.Value;
                ob.Content = this.txtaContent.Value;
                ob.LanguageVersion = Session["language_version"].ToString();
                string userString = Request.Form["addUser"];

                ArrayList userList = new ArrayList(userString.Split(','));

                foreach (string userName in userList)
                {
                    ob.Addressee = userName;
                    obm.SendEmail(ob);                
                }

                ClientScript.RegisterStartupScript(GetType(), "message", "<script language=\"javascript\" defer>alert(\"发送成功！\");location.href=\"out_box.aspx\";</script>");
            }
            catch
            {
                ClientScript.RegisterStartupScript(GetType(), "message", "<script language=\"javascript\" defer>alert(\"发送失败！\");</script>");
            }


        }
    }
}
