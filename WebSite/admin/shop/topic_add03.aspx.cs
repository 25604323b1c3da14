/*
 * Lets a logged-in admin edit the rich-text introduction of one topic, chosen by the tid query
 * value. On first load, upbind reads that topic's row and fills the editor. Clicking the image
 * button writes the editor text back to DB_Topic and reloads the page with the same tid. Both
 * paths parse tid as an int, so a non-numeric value throws.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.shop
{
    public class topic_add03 : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected CuteEditor.Editor WE_NewsContent;
        protected ImageButton ImageButton1;

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["tid"] != null)
            {
                int topicId = int.Parse(Request.QueryString["tid"]);
                // Single quotes are doubled so the editor text can sit inside the quoted SQL
                // literal.
                SQLAccess.DoSql("update DB_Topic set content='" + WE_NewsContent.Text.Replace("'", "''") + "' where topicid=" + topicId);
                Response.Write("<script language='javascript'>alert('专题介绍修改成功');window.location.href='topic_add03.aspx?tid=" + topicId + "';</script>");
                Response.End();
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                // Response.End stops the request here, so no control setup or binding runs without
                // the Adminlogin session value.
                Response.End();
            }
            ImageButton1.Attributes["onclick"] = "return clicka()";
            if (!IsPostBack)
            {
                if (Request.QueryString["tid"] != null)
                {
                    upbind();
                }
            }
        }
        private void upbind()
        {
            string sql = "select top 1 * from DB_Topic where topicid=" + int.Parse(Request.QueryString["tid"]);
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            // Rows[0] assumes the topic exists; an unknown tid leaves the table empty and this
            // line throws.
            WE_NewsContent.Text = dt.Rows[0]["content"].ToString();

        }
    }
}
