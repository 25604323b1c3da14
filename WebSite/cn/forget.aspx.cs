/*
 * Handles the forgotten-password form. On the continue button it looks up the member whose login
 * matches the posted username and hands that member's id to WebSite.login.getpass, or else shows
 * an alert and sends the browser back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Gift.Utile;
using WebSite.cn;
namespace WebSite.cn
{
    public partial class forget : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void btnContinue_Click(object sender, EventArgs e)
        {
            string username = re.replace(Request.Form["usernamea"]);
            // isnull turns a null flag into 0, so members with no flag are found, while members
            // whose flag is 2 are not.
            DataTable dt = SQLAccess.GreatDs(@"SELECT memberid FROM DB_Member where memberlogin='" + username + "' and isnull(flag,0)!=2 ").Tables[0];
            if (dt.Rows.Count > 0)
            {
                // Only the first matching row is used if several members share the login.
                WebSite.login.getpass("", dt.Rows[0]["memberid"].ToString(), "1", fun.GetGuidRandom(4));
            }
            else
            {
                Response.Write("<script language='javascript'>alert('对不起，该用户名不存在,建议创建一个新账户！');window.history.go(-1);</script>");
                // Ends the response so nothing further is rendered after the alert script.
                Response.End();
            }
        }
    }
}
