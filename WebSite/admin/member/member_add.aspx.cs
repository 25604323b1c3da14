/*
 * Adds a member after checking the Customer_ADD rule. The login, password and email, each passed
 * through re.replace, must be non-empty, and the login must not match an existing member whose
 * flag isn't 2. The new row stores the MD5 hash of the password, the current time, state 1 and the
 * phone with single quotes doubled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace WebSite.admin.member
{
    public class member_add : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlInputText memberlogin;
        protected HtmlInputText email;
        protected HtmlInputText membername;
        protected HtmlInputPassword password;
        protected HtmlInputText tel1;
        protected ImageButton ImageButton1;

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Emptiness is tested on the values returned by re.replace, so the check applies to
            // the processed text.
            if (re.replace(memberlogin.Value.ToString()) != "" && re.replace(password.Value.ToString()) != "" && re.replace(email.Value.ToString()) != "")
            {
                // Members with flag 2 are ignored, so a soft-deleted member's login can be reused.
                string sql = "select * from DB_Member where memberlogin='" + re.replace(memberlogin.Value) + "' and isnull(flag,0)!=2 ";
                DataTable dt = new DataTable();
                dt = SQLAccess.GreatDs(sql).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    Response.Write("<script language='javascript'>alert('对不起，该会员名称已存在，请用别的会员名称！');window.location.href='member_add.aspx';</script>");
                    Response.End();
                }
                else
                {
                    // DateTime.Now is concatenated in the server culture's default format, and the
                    // phone goes through quote doubling rather than re.replace.
                    SQLAccess.DoSql("insert into DB_Member (memberlogin,memberpwd,membername,email,updatetime,state,tel1) values ('" + re.replace(memberlogin.Value) + "','" + FormsAuthentication.HashPasswordForStoringInConfigFile(re.replace(password.Value), "MD5") + "','" + re.replace(membername.Value) + "','" + re.replace(email.Value) + "','" + DateTime.Now + "',1,'" + tel1.Value.Trim().Replace("'", "''") + "')");
                    Response.Write("<script language='javascript'>alert('添加成功！');window.location.href='member.aspx';</script>");
                    // Each branch ends the request right after writing its alert and redirect
                    // script.
                    Response.End();
                }
            }
            else
            {
                Response.Write("<script language='javascript'>alert('会员名称、邮件地址、登录密码不能为空！');window.location.href='member_add.aspx';</script>");
                Response.End();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ValidateLoginRule(Gift.Model.ENUM.ERule.Customer_ADD);
            if (!IsPostBack)
            {
            }
        }
    }
}
