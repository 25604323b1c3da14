using System;
using System.Data;
using System.Net.Mail;
using System.Web;
using System.Web.Security;

namespace WebSite
{
    /// <summary>
    /// 登录：后台管理员、前台会员、找回密码
    /// </summary>
    public class login
    {
        /// <summary>
        /// 管理员登录：name 已经 re.replace，pass 为 MD5；不对时提示并结束，对时转到后台首页
        /// </summary>
        public static void lo(string name, string pass)
        {
            HttpContext context = HttpContext.Current;
            DataTable dt = SQLAccess.GreatDs("select AdminId from DB_Adminlogin where AdminUser='" + name + "' and AdminPwd='" + re.replace(pass) + "'").Tables[0];
            if (dt.Rows.Count == 0)
            {
                context.Response.Write("<script language=javascript>alert('用户名或密码错误，请重新输入！');window.location.href='login.aspx';</script>");
                context.Response.End();
            }
            context.Session["AdminUserId"] = dt.Rows[0]["AdminId"].ToString();
            context.Response.Redirect("index.html", false);
        }

        /// <summary>
        /// 会员登录：login 已经 re.replace，pass 为 MD5；对时记下会员并转到会员中心
        /// </summary>
        public static void usercenter(string login, string pass, string type)
        {
            HttpContext context = HttpContext.Current;
            DataTable dt = SQLAccess.GreatDs("select memberid,memberlogin from DB_Member where memberlogin='" + login + "' and memberpwd='" + re.replace(pass) + "' and isnull(flag,0)!=2").Tables[0];
            if (dt.Rows.Count == 0)
            {
                context.Response.Write("<script language=javascript>alert('用户名或密码输入有误!');window.location.href='login.aspx';</script>");
                context.Response.End();
            }
            context.Session["memberid"] = dt.Rows[0]["memberid"].ToString();
            context.Session["username"] = dt.Rows[0]["memberlogin"].ToString();
            context.Response.Write("<script language=javascript>window.location.href='userinfo.aspx';</script>");
            context.Response.End();
        }

        /// <summary>
        /// 找回密码：把会员的密码改为 pass，并寄到会员的电子邮件（system.net/mailSettings）
        /// </summary>
        public static void getpass(string s, string memberid, string type, string pass)
        {
            HttpContext context = HttpContext.Current;
            DataTable dt = SQLAccess.GreatDs("select memberlogin,email from DB_Member where memberid=" + int.Parse(memberid)).Tables[0];
            string message = "对不起，该用户名不存在！";
            if (dt.Rows.Count > 0)
            {
                try
                {
                    MailMessage mail = new MailMessage();
                    mail.To.Add(dt.Rows[0]["email"].ToString());
                    mail.Subject = "新密码";
                    mail.Body = dt.Rows[0]["memberlogin"] + "，您的新密码是：" + pass;
                    new SmtpClient().Send(mail);
                    SQLAccess.DoSql("update DB_Member set memberpwd='" + FormsAuthentication.HashPasswordForStoringInConfigFile(pass, "MD5") + "' where memberid=" + int.Parse(memberid));
                    message = "新密码已寄到您的电子邮件！";
                }
                catch (Exception)
                {
                    message = "新密码寄送失败，请与我们联系！";
                }
            }
            context.Response.Write("<script language=javascript>alert('" + message + "');window.location.href='login.aspx';</script>");
            context.Response.End();
        }
    }
}
