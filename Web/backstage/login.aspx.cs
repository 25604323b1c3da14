using System;
using System.Data;
using System.Web;
using System.Web.UI;
using Models;
using BLL;

namespace Web.backstage
{
    /// <summary>
    /// 管理员登录页
    /// </summary>
    public partial class login : System.Web.UI.Page
    {
        // 实例化一个管理员Manager
        protected AdminManager am = new AdminManager();

        /// <summary>
        /// 登录  验证用户名和密码，成功后进入后台框架页
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void btnLogin_Click(object sender, EventArgs e)
        {
            Admin ad = new Admin();
            ad.UserName = txtUserName.Value.Trim();
            ad.UserPwd = new Old_App_Code.DataEncryption().MD5Encrypt(txtUserPwd.Value);
            DataTable dt = am.GetAdminByUserName(ad.UserName);
            if (am.AdminLogin(ad) && dt.Rows.Count > 0)
            {
                ad.Id = Convert.ToInt32(dt.Rows[0]["id"]);
                ad.GroupId = Convert.ToInt32(dt.Rows[0]["adminGroup"]);
                ad.LastLoginIP = Request.UserHostAddress;
                am.ModifyAdminLoginInfo(ad);
                Session["admin_user"] = ad;
                Session["language_version"] = "zh-CN";
                Response.Redirect("index.html");
            }
            else
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"用户名或密码错误！\");</script>");
        }
    }
}
