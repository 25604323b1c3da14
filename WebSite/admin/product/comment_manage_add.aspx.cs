/*
 * Shows one product comment, chosen by the cid query value, in labels, and lets an administrator
 * set its visible flag or save a reply. Page_Load runs Bind only when cid is present. Bind reads
 * the comment row and then looks up the member's login and the product link from the related
 * tables. Button1_Click sets visible to 1. Button2_Click stores the reply and redirects to the
 * same cid, so Bind runs again and shows the saved reply.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.Model.ENUM;

namespace WebSite.admin.product
{
    public partial class comment_manage_add : BaseAdmin
    {
        private void Bind()
        {
            DataTable dt = SQLAccess.GreatDs("select * from DB_Comment where commentid=" + re.replace(Request.QueryString["cid"])).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // A memberid of "0" is shown as an anonymous user, and no member lookup is made.
                if (dt.Rows[0]["memberid"].ToString() == "0")
                {
                    member.Text = "匿名用户";
                }
                else
                {
                    DataTable dt1 = SQLAccess.GreatDs("select * from DB_Member where memberid=" + dt.Rows[0]["memberid"].ToString() + "").Tables[0];
                    // If no member row matches, the member label keeps whatever text the page
                    // markup gives it.
                    if (dt1.Rows.Count > 0)
                    {
                        member.Text = dt1.Rows[0]["memberlogin"].ToString();
                    }
                }
                DataTable dt2 = SQLAccess.GreatDs("select * from DB_Shoppro where proid=" + dt.Rows[0]["proid"].ToString() + "").Tables[0];
                if (dt2.Rows.Count > 0)
                {
                    // Builds a link that opens the storefront product page in a new window, using
                    // the product's typeid and proid as query values.
                    pro.Text = "<a href=" + fun.geturl1("") + "products_details.aspx?categoryid=" + re.webinfo2("", dt2.Rows[0]["typeid"].ToString(), info.languages("")) + "&typeid=" + dt2.Rows[0]["typeid"].ToString() + "&pid=" + dt2.Rows[0]["proid"].ToString() + " target='_blank'>" + dt2.Rows[0]["proname"].ToString() + "</a>";
                }
                updatetime.Text = dt.Rows[0]["updatetime"].ToString();
                title.Text = dt.Rows[0]["title"].ToString();
                content.Text = dt.Rows[0]["content"].ToString();
                score.Text = dt.Rows[0]["score"].ToString();
                ipadd.Text = dt.Rows[0]["ipadd"].ToString();
                replays.Text = dt.Rows[0]["replay"].ToString();
                // Button1 is shown only when this setting is "1", so otherwise the visible flag
                // cannot be set from this page.
                if (info.info1("", "shopproping") == "1")
                {
                    Button1.Visible = true;
                }
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            SQLAccess.DoSql("update DB_Comment set visible=1 where commentid=" + re.replace(Request.QueryString["cid"]) + "");
        }
        protected void Button2_Click(object sender, EventArgs e)
        {
            // Marks the comment as replied (states=1) and stamps the reply time with the server's
            // current time.
            SQLAccess.DoSql("update DB_Comment set replay='" + re.replace(Request.Form["replays"]) + "',states=1,replaytime='" + DateTime.Now + "' where commentid=" + re.replace(Request.QueryString["cid"]) + "");
            // cid is URL-encoded and then escaped for a JavaScript string, because it goes inside
            // a quoted script literal.
            Response.Write("<script language='javascript'>window.location.href='comment_manage_add.aspx?cid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["cid"])) + "';</script>");
            // Ends the response so that nothing else runs after the redirect script.
            Response.End();
        }
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request.QueryString["cid"] != null)
            {
                this.Bind();
            }
        }
    }
}
