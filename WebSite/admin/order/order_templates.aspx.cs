/*
 * Edits the order template text kept in the ordercopy column of the DB_Shopconfig row whose shopid
 * is 1. Page_Load sends a session without Adminlogin to the login page in the top window. On the
 * first load it fills the editor from that row. The save button writes the editor text back, shows
 * an alert and reloads the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data;

namespace WebSite.admin.order
{
    public partial class order_templates : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                // Response.End stops all further processing, so the editor is never filled for a
                // visitor who is not logged in.
                Response.End();
            }
           
            ImageButton1.Attributes["onclick"] = "return clicka();";
            if (!IsPostBack)
            {
                
                upbind();
            }
        }

        private void upbind()
        {
            string sql = "select top 1 * from DB_Shopconfig where shopid=1";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            WE_NewsContent.Text = dt.Rows[0]["ordercopy"].ToString();
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Doubling single quotes keeps the text inside the SQL string literal.
            SQLAccess.DoSql("update DB_Shopconfig set ordercopy='" + WE_NewsContent.Text.Replace("'", "''") + "' where shopid=1");
            Response.Write("<script language='javascript'>alert('修改成功');window.location.href='order_templates.aspx';</script>");
            Response.End();
        }
    }
}
