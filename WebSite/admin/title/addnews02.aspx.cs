/*
 * Edits the content of the one DB_News row picked by the integer "nid" query value. On first load
 * upbind fills the editor with that row's newscontent. The image button writes the editor text
 * back and reloads the page with the same nid. Requests without Session["Adminlogin"] are sent to
 * the login page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.title
{
    public class addnews02 : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected CuteEditor.Editor WE_NewsContent;
        protected ImageButton ImageButton1;

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            int newsId;
            // A missing or non-integer nid makes the click do nothing, with no message.
            if (Request.QueryString["nid"] != null && int.TryParse(Request.QueryString["nid"], out newsId))
            {
                // Single quotes are doubled so the text stays inside the SQL string literal;
                // "it's" is stored through "it''s".
                SQLAccess.DoSql("update DB_News set newscontent='" + WE_NewsContent.Text.Replace("'", "''") + "' where newsid=" + newsId);
                Response.Write("<script language='javascript'>alert('文章内容修改成功');window.location.href='addnews02.aspx?nid=" + newsId + "';</script>");
                Response.End();
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                // Response.End stops the request here, so the code below runs only for logged-in
                // admins.
                Response.End();
            }
            // The image button posts back unless the client function clicka returns false.
            ImageButton1.Attributes["onclick"] = "return clicka();";
            if (!Page.IsPostBack && Request.QueryString["nid"] != null)
            {
                upbind();
            }
        }

        private void upbind()
        {
            int newsId;
            if (!int.TryParse(Request.QueryString["nid"], out newsId))
            {
                return;
            }
            string strsql = "select top 1 * from DB_News where newsid=" + newsId;
            System.Data.DataTable dt = new System.Data.DataTable();
            dt = SQLAccess.GreatDs(strsql).Tables[0];
            // If no row has that newsid, the editor keeps its existing text.
            if (dt.Rows.Count > 0)
            {
                WE_NewsContent.Text = dt.Rows[0]["newscontent"].ToString();
            }
        }
}
}
