/*
 * Lists every row of DB_Pay in a grid for a logged-in admin and switches a payment entry on or off
 * from query-string links. Page_Load sends the browser to the login page when the Adminlogin
 * session value is missing, and otherwise calls Bind on first load. Bind fills the grid, then
 * applies any install or uninstall request to the flag column and reloads the page.
 * GridView1_RowDataBound reads the hidden flag, id and page cells of each row to build that row's
 * links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.pay
{
    public partial class payment : System.Web.UI.Page
    {
        void Bind()
        {
            string sql = "select * from DB_Pay";
            GridView1.DataSource = SQLAccess.GreatDs(sql);
            GridView1.DataBind();
            // Both pid and action must be present; with either missing, the grid is simply shown.
            if (Request.QueryString["pid"] != null && Request.QueryString["action"] != null)
            {
                int pid = 0;
                // A pid that does not parse leaves 0, so the update then targets payid=0.
                int.TryParse(Request.QueryString["pid"].ToString(), out pid);
                // Any other action value changes nothing but still triggers the reload below.
                if (Request.QueryString["action"].ToString() == "install")
                {
                    SQLAccess.DoSql("update DB_Pay set flag=1 where payid=" + pid.ToString());
                }
                else if (Request.QueryString["action"].ToString() == "uninstall")
                {
                    SQLAccess.DoSql("update DB_Pay set flag=0 where payid=" + pid.ToString());
                }

                // Reloading payment.aspx without the query string keeps a browser refresh from
                // repeating the update, and Response.End stops the grid bound above from being
                // rendered.
                Response.Write("<script language='javascript'>window.location.href='payment.aspx';</script>");
                Response.End();
            }
        }
     
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // The header row gets the same width and hidden cells as data rows, so the columns
            // stay aligned.
            if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Cells[1].Width = 300;
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                    e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    // Cell 5 holds the flag, cell 6 the payid and cell 4 the edit page, all set by
                    // the column order of the query; for example, cell 4 "edit.aspx" and cell 6
                    // "3" give an edit link of "edit.aspx?pid=3".
                    if ((e.Row.Cells[5].Text == "1"))
                    {
                        e.Row.Cells[7].Text = "<a href='payment.aspx?action=uninstall&amp;pid=" + e.Row.Cells[6].Text.ToString() + "'>卸载</a> <a href='" + e.Row.Cells[4].Text.ToString() + "?pid=" + e.Row.Cells[6].Text.ToString() + "'>编辑</a>";
                    }
                }
                // These cells are hidden only after their text has been read for the links.
                e.Row.Cells[4].Visible = false;
                e.Row.Cells[5].Visible = false;
                e.Row.Cells[6].Visible = false;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.End keeps a request without a login from reaching Bind.
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                Bind();
            }
        }
    }
}
