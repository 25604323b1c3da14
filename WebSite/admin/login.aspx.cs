/*
 * Handles the admin sign-in form. On the image button click it first clears any earlier session
 * identity, then compares the typed verification code with the one held in session. Only when they
 * match does it hash the password and record the admin name and phone number in session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin
{
    public partial class login : System.Web.UI.Page
    {
        /// <summary>
        /// 管理员表的访问对象
        /// </summary>
        private readonly Gift.DAL.adminlogin theAdminLogin = new Gift.DAL.adminlogin();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string urlgo = fun.geturl("");
            }
        }
        protected void Button1_Click(object sender, ImageClickEventArgs e)
        {
            // Clearing these keys first means a failed code check leaves no identity from an
            // earlier login in the session.
            Session["Adminlogin"] = null;
            Session["memberid"] = null;
            Session["username"] = null;
            Session["rankid"] = null;
            Session["CompanyId"] = null;
            // The comparison ignores case, so a stored AB12 matches a typed ab12. A missing stored
            // code counts as a mismatch.
            if (Session["checkCode"] == null || string.Compare(Session["checkCode"].ToString(), txtCheckCode.Text.ToUpper(), true) != 0)
            {
                 Response.Write("<script language=javascript>alert('验证码错误，请重新输入！');window.location.href='login.aspx';</script>");
            }
            else
            {
                string name = re.replace(txtName.Text);
                string pass = FormsAuthentication.HashPasswordForStoringInConfigFile(re.replace(txtPwd.Text), "MD5");
                global::WebSite.login.lo(name, pass);
                Session["Adminlogin"] = name;
                try
                {
                    // If the phone number lookup fails, the error is swallowed and sign-in still
                    // completes, just without that session key.
                    Session["inphoneNumber"] = theAdminLogin.GetInphoneNumberByName(name);
                }
                catch { }
                Session.Timeout = 60;
            }
        }
    }
}
