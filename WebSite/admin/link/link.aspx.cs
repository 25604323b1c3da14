/*
 * Lists the link records for the current language in GridView1, ordered by linkorder, and lets an
 * admin delete or reorder checked rows, filter by name, change page and delete a single row.
 * bind() is the shared load path for the first request, paging and single-row deletion, while
 * Button3 binds its own filtered query. The bulk buttons read each row's CheckBox1 and its
 * DataKeys entry at the same row index. They then write a script that alerts and reloads
 * link.aspx, and end the response. Page_Load attaches client-side checks to both bulk buttons on
 * every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.link
{
    public partial class link : BaseAdmin
    {
        /// <summary>
        /// Rebinds the grid with every link of the current language and does not keep a name filter
        /// from Button3, so changing page after a search shows the unfiltered list.
        /// </summary>
        private void bind()
        {
            String Sqls = "select * from DB_Link where languages=" + info.languages("") + " order by linkorder";
            GridView1.DataSource = SQLAccess.GreatDs(Sqls);
            GridView1.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Row i and DataKeys[i] refer to the same record, so the key read here identifies the
            // checked row; with no rows checked nothing is deleted, but the page still reloads.
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cbItem = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");

                if (cbItem.Checked)
                {
                    SQLAccess.DoSql("DELETE FROM DB_Link where linkid=" + GridView1.DataKeys[i].Value + "");
                }
            }
            Response.Write("<script language=javascript>alert('删除成功!');window.location.href='link.aspx';</script>");
            // Ending the response stops the rest of the page lifecycle, so only the
            // alert-and-reload script reaches the browser.
            Response.End();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cbItem = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                TextBox orderItem = (TextBox)GridView1.Rows[i].FindControl("TextBox1");

                if (cbItem.Checked)
                {
                    // The new order is the row's TextBox1 text after re.replace, placed in the
                    // statement without quotes, so it is written as a number.
                    SQLAccess.DoSql("update DB_Link set linkorder=" + re.replace(orderItem.Text) + "  where linkid=" + GridView1.DataKeys[i].Value + "");
                }
            }
            Response.Write("<script language=javascript>alert('更新成功!');window.location.href='link.aspx';</script>");
            Response.End();
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            String Sqls = "select * from DB_Link where languages=" + info.languages("");
            // When the cleaned keyword is empty, no name condition is added and every link of the
            // language is listed.
            if (re.replace(keyname.Text) != "")
            {
                Sqls = Sqls + " and linkname like '%" + re.replace(keyname.Text) + "%' ";
            }
            Sqls = Sqls + " order by linkorder";
            GridView1.DataSource = SQLAccess.GreatDs(Sqls);
            GridView1.DataBind();
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridView1.PageIndex = e.NewPageIndex;
            bind();
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
            {
                CheckBox chk = new CheckBox();
                chk = (CheckBox)e.Row.FindControl("CheckBox1");
                if (chk != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        // Restores the row's inline background colour as it was at bind time; the
                        // header row gets a select-all handler instead.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else
                    {
                        if (e.Row.RowType == DataControlRowType.Header)
                        {
                            chk.Attributes.Add("onclick", "SelectAll(this.checked)");
                        }
                    }
                }
            }
        }

        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The cast requires the key to be a boxed int; the grid is then rebound so the removed
            // row disappears.
            SQLAccess.DoSql("DELETE FROM DB_Link where linkid=" + (int)GridView1.DataKeys[e.RowIndex].Value + "");
            bind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request; returning the CheckSelect result lets a false value cancel the
            // postback.
            Button1.Attributes["onclick"] = "return CheckSelect(true,'del');";
            Button2.Attributes["onclick"] = "return CheckSelect(true,'update');";
            if (!IsPostBack)
            {
                bind();
            }
        }
    }
}
