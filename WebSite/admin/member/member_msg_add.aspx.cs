/*
 * Shows one member message, chosen by the mid query value, to a logged-in admin and saves the
 * admin's reply to it. Page_Load checks the session and then calls Bind on every request that has
 * mid, including postbacks. Bind reads the message row and then its member's login name.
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
    public class member_msg_add : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected System.Web.UI.WebControls.Label title;
        protected System.Web.UI.WebControls.Label content;
        protected System.Web.UI.WebControls.Label member;
        protected System.Web.UI.WebControls.Label updatetime;
        protected System.Web.UI.WebControls.TextBox replays;
        protected System.Web.UI.WebControls.Button Button2;

        private void Bind()
        {
            // int.Parse makes a non-numeric mid throw before any query runs.
            DataTable dt = SQLAccess.GreatDs("select * from DB_Msg where msgid=" + int.Parse(Request.QueryString["mid"])).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // Members whose flag is 2 are left out (a null flag counts as 0). In that case the
                // member label keeps its markup value.
                DataTable dt1 = SQLAccess.GreatDs("select * from DB_Member where memberid=" + dt.Rows[0]["memberid"].ToString() + " and isnull(flag,0)!=2 ").Tables[0];
                if (dt1.Rows.Count > 0)
                {
                    this.member.Text = dt1.Rows[0]["memberlogin"].ToString();
                }
                updatetime.Text = dt.Rows[0]["updatetime"].ToString();
                this.title.Text = dt.Rows[0]["title"].ToString();
                content.Text = dt.Rows[0]["content"].ToString();
                replays.Text = dt.Rows[0]["replay"].ToString();
            }
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            // The reply is read from the posted replays field, not from replays.Text. On postback,
            // Page_Load runs Bind before this handler, and Bind has already refilled the box with
            // the stored reply. Saving also sets states to 1 and isnew to 1 and stamps replaytime.
            SQLAccess.DoSql("update DB_Msg set replay='" + re.replace(Request.Form["replays"]) + "',states=1,replaytime='" + DateTime.Now + "',isnew=1 where msgid=" + int.Parse(Request.QueryString["mid"]) + "");
            // The script reloads the same message, so the page shows the reply that was just
            // saved.
            Response.Write("<script language='javascript'>window.location.href='member_msg_add.aspx?mid=" + int.Parse(Request.QueryString["mid"]) + "';</script>");
            Response.End();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an admin session, the top-level window is sent to the login page and
            // Response.End stops the request before anything is bound.
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            if (Request.QueryString["mid"] != null)
            {
                Bind();
            }
        }
    }
}
