/*
 * Edits only the detailed description of an existing DB_Shoppro product, picked by the "pid" query
 * string. Page_Load requires an admin session, attaches the clicka() client check, and on the
 * first load fills the editor from procontent. Saving writes the editor text into both procontent
 * and procontenten, then reloads this page for the same pid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.product
{
    public partial class goods_add02 : System.Web.UI.Page
    {
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // With no pid in the query string the click does nothing and the page renders again.
            if (Request.QueryString["pid"] != null)
            {
                int pid;
                int.TryParse(Request.QueryString["pid"], out pid);
                // Single quotes are doubled to keep the SQL literal intact, and the same text goes
                // into both columns, so procontenten always matches procontent after a save.
                SQLAccess.DoSql("update DB_Shoppro set   procontent='" + WE_NewsContent.Text.Replace("'", "''") + "',procontenten='" + WE_NewsContent.Text.Replace("'", "''") + "' where proid=" + pid);
                Response.Write("<script language='javascript'>alert('产品详细描述修改成功');window.location.href='goods_add02.aspx?pid=" + pid + "';</script>");
                Response.End();
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            // Returning clicka()'s result lets a false return stop the postback.
            ImageButton1.Attributes["onclick"] = "return clicka();";
            if (!IsPostBack && Request.QueryString["pid"] != null)
            {
                upbind();
            }
        }
        private void upbind()
        {
            int pid;
            int.TryParse(Request.QueryString["pid"], out pid);
            string sql = "select procontent,procontenten from DB_Shoppro where proid=" + pid;
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];

            // Rows[0] throws if no product has this proid.
            WE_NewsContent.Text = dt.Rows[0]["procontent"].ToString();
        }
    }
}
