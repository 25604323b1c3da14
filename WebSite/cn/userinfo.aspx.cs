/*
 * Shows the signed-in member's profile, or handles a login post when no member is in the session.
 * On first request, Page_Load checks Session for both username and memberid, and if they are
 * present Bind reads that member's row and builds HTML table rows into membermsg. Otherwise, with
 * action=login, it checks the posted captcha against Session["checkCode"] and requires a non-empty
 * luser and lpas. It then looks up the member by login and the MD5 hash of the password, and on a
 * match clears UserCardCodeList and calls WebSite.login.usercenter. With no session and no action
 * it sends the browser to index.aspx by script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{
    public partial class userinfo : BasePage
    {
        /// <summary>
        /// Holds the profile table rows, and stays empty when Bind is not called or finds no member
        /// row.
        /// </summary>
        public string membermsg = "";
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected head head_1;
        protected leftimg leftimg_1;
        protected category category_1;
        protected leftimgs leftimgs_1;
        protected bottom bottom_1;

        private void Bind()
        {
            // Only the first returned row is used.
            DataTable dt = SQLAccess.GreatDs("select * from DB_Member where memberid=" + Session["memberid"]).Tables[0];
            if (dt.Rows.Count > 0)
            {
                string sex = "";
                // Stored sex "0" shows as 男 and "1" as 女, and any other value, including empty,
                // shows nothing.
                if (dt.Rows[0]["sex"].ToString() == "0")
                {
                    sex = "男";
                }
                else if (dt.Rows[0]["sex"].ToString() == "1")
                {
                    sex = "女";
                }
                else
                {
                    sex = "";
                }

                membermsg += "<tr><td width='25%' height='28' align='right' bgcolor='#FFFFFF'>登录用户名：</td>";
                // Each stored value is HTML-encoded before it is concatenated into the markup
                // string.
                membermsg += "<td align='left' bgcolor='#FFFFFF'> 　" + HttpUtility.HtmlEncode(dt.Rows[0]["memberlogin"].ToString()) + "</td></tr>";

                membermsg += "<tr><td width='25%' height='28' align='right' bgcolor='#FFFFFF'>收件人姓名：</td>";
                membermsg += "<td align='left' bgcolor='#FFFFFF'> 　" + HttpUtility.HtmlEncode(dt.Rows[0]["membername"].ToString()) + "</td></tr>";

                membermsg += "<tr><td width='25%' height='28' align='right' bgcolor='#FFFFFF'>手机：</td>";
                membermsg += "<td align='left' bgcolor='#FFFFFF'> 　" + HttpUtility.HtmlEncode(dt.Rows[0]["phone"].ToString()) + "</td></tr>";

                membermsg += "<tr><td width='25%' height='28' align='right' bgcolor='#FFFFFF'>联系电话：</td>";
                membermsg += "<td align='left' bgcolor='#FFFFFF'> 　" + HttpUtility.HtmlEncode(dt.Rows[0]["tel1"].ToString()) + "</td></tr>";

                membermsg += "<tr><td width='25%' height='28' align='right' bgcolor='#FFFFFF'>联系地址：</td>";
                membermsg += "<td align='left' bgcolor='#FFFFFF'> 　" + HttpUtility.HtmlEncode(dt.Rows[0]["address"].ToString()) + "</td></tr>";

                membermsg += "<tr><td width='25%' height='28' align='right' bgcolor='#FFFFFF'>E-Mail：</td>";
                membermsg += "<td align='left' bgcolor='#FFFFFF'> 　" + HttpUtility.HtmlEncode(dt.Rows[0]["email"].ToString()) + "</td></tr>";
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Both session values must be present. If either is missing, the page falls
                // through to the login handling.
                if (Session["username"] != null && Session["memberid"] != null)
                {
                    Bind();
                }
                else
                {
                    if (Request.QueryString["action"] != null)
                    {
                        if (Request.QueryString["action"] == "login")
                        {
                            // The comparison is case-sensitive, and a missing form value fails it.
                            // The return skips the rest of the handler without calling
                            // Response.End.
                            if (Session["checkCode"] == null || string.Compare(Request.Form["lvalidate"], Session["checkCode"].ToString()) != 0)
                            {
                                Response.Write("<script>alert('验证码不正确！请重新输入！');window.location.href='login.aspx';</script>");
                                return;
                            }
                            // Both fields must be present and non-empty, otherwise the empty-field
                            // alert is shown.
                            if (Request.Form["luser"] != null && Request.Form["lpas"] != null && Request.Form["luser"] != "" && Request.Form["lpas"] != "")
                            {
                                // The password is passed through re.replace first and then hashed
                                // with MD5, so the lookup matches only a stored hash of that same
                                // processed string.
                                DataTable dt = SQLAccess.GreatDs("select * from DB_Member where memberlogin='" + re.replace(Request.Form["luser"]) + "' and memberpwd='" + FormsAuthentication.HashPasswordForStoringInConfigFile(re.replace(Request.Form["lpas"]), "MD5") + "'").Tables[0];

                                if (dt.Rows.Count > 0)
                                {
                                    // UserCardCodeList is cleared before the login call.
                                    UserCardCodeList = null;
                                    // The same processed login and hash used for the lookup are
                                    // passed on, along with the literal "0".
                                    WebSite.login.usercenter(re.replace(Request.Form["luser"]), FormsAuthentication.HashPasswordForStoringInConfigFile(re.replace(Request.Form["lpas"]), "MD5"), "0");
                                }
                                else
                                {
                                    Response.Write("<script language=javascript>alert('用户名或密码输入有误!');window.location.href='login.aspx';</script>");
                                    Response.End();
                                }
                            }
                            else
                            {
                                Response.Write("<script language=javascript>alert('用户名和密码不能为空!');window.location.href='login.aspx';</script>");
                                Response.End();
                            }
                        }
                    }
                    else
                    {
                        // With no session and no action, the visitor is sent to index.aspx and the
                        // rest of the page is not rendered.
                        Response.Write("<script language=javascript>window.location.href='index.aspx';</script>");
                        Response.End();
                    }
                }
            }
        }
    }
}
