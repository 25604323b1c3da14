/*
 * Lists the rows of DB_wholesale in a paged GridView with its own pager controls, and handles
 * show, hide and delete actions passed in the query string. Page_Load sends the user to the login
 * page when there is no Adminlogin session, and on a first load binds the grid and then runs Bind.
 * Bind carries out an action for a numeric wid and redirects to the bare page. RowDataBound
 * replaces the product id and the rank ids with names, turns the visible flag into a toggle link,
 * and hides the id column. Each pager button stores the 1-based page it leads to in its
 * CommandName, and PagerButtonClick turns that back into a PageIndex.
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
    public partial class wholesale : System.Web.UI.Page
    {
        private void Bind()
        {
            int wid;
            // Runs only when wid parses as an int and an action is present. Otherwise nothing
            // happens and the list stays as bound.
            if (Request.QueryString["wid"] != null && Request.QueryString["action"] != null && int.TryParse(Request.QueryString["wid"], out wid))
            {
                // The yes1 link appears on rows whose visible flag is True, so clicking it sets
                // visible to 0. no1 does the reverse.
                if (Request.QueryString["action"].ToString() == "yes1")
                {
                    SQLAccess.DoSql("update DB_wholesale set visible=0 where wholesaleid=" + wid + "");
                }
                if (Request.QueryString["action"].ToString() == "no1")
                {
                    SQLAccess.DoSql("update DB_wholesale set visible=1 where wholesaleid=" + wid + "");
                }
                if (Request.QueryString["action"].ToString() == "del")
                {
                    SQLAccess.DoSql("delete from DB_wholesale where wholesaleid=" + wid + "");
                    // Deleting a wholesale entry also removes the DB_sale rows that carry its
                    // wholesaleid.
                    SQLAccess.DoSql("delete from DB_sale where wholesaleid=" + wid + "");
                }
                // The redirect drops the action from the URL, so a refresh does not repeat it, and
                // the grid is rebuilt from the changed data.
                Response.Write("<script language='javascript'>window.location.href='wholesale.aspx';</script>");
                Response.End();
            }
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown's zero-based index matches PageIndex directly, because items are added
            // from page 1 upward.
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind("");
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data and header rows are processed. Footer and pager rows keep their default
            // rendering.
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                CheckBox CheckBox1 = new CheckBox();
                CheckBox1 = (CheckBox)e.Row.FindControl("CheckBox1");
                if (CheckBox1 != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        // Cells[1] holds the product id as bound. It is replaced by the product
                        // name when a match is found.
                        string strsql = "select top 1 * from DB_shoppro where proid=" + e.Row.Cells[1].Text + "";
                        DataTable dt = new DataTable();
                        dt = SQLAccess.GreatDs(strsql).Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            e.Row.Cells[1].Text = dt.Rows[0]["proname"].ToString();
                        }

                        // Cells[2] holds a comma-separated list of rank ids used as the IN list.
                        // For example, "1,3" returns two rank rows.
                        strsql = "select * from DB_Memberank where rankid in(" + e.Row.Cells[2].Text.ToString() + ")";
                        DataTable rt = new DataTable();
                        rt = SQLAccess.GreatDs(strsql).Tables[0];
                        if (rt.Rows.Count > 0)
                        {
                            // The text starts as &nbsp; and each rank name is added with a leading
                            // comma, giving "&nbsp;,A,B" for ranks A and B. If no rank matches,
                            // the raw ids stay.
                            e.Row.Cells[2].Text = "&nbsp;";
                            foreach (DataRow aa in rt.Rows)
                            {
                                e.Row.Cells[2].Text = e.Row.Cells[2].Text + "," + aa["rank"].ToString();

                            }
                        }
                        // The bit column is bound as the text "True" or "False".
                        if (e.Row.Cells[3].Text == "True")
                        {
                            // Cells[4] holds the wholesaleid. It is read here before the column is
                            // hidden below.
                            e.Row.Cells[3].Text = "<a href=wholesale.aspx?action=yes1&amp;wid=" + e.Row.Cells[4].Text + "><img src='../images/yes.gif' border='0' /></a>";
                        }
                        else
                        {
                            e.Row.Cells[3].Text = "<a href=wholesale.aspx?action=no1&amp;wid=" + e.Row.Cells[4].Text + "><img src='../images/no.gif' border='0' /></a>";
                        }


                        // On mouse-out the row's own background colour is restored, which undoes
                        // the grey set on mouse-over.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else if (e.Row.RowType == DataControlRowType.Header)
                    {
                        CheckBox1.Attributes.Add("onclick", "SelectAll(this.checked)");
                    }
                    // The id column is hidden in both the header and the data rows, so the columns
                    // stay aligned.
                    e.Row.Cells[4].Visible = false;
                }
            }
        }

        /// <summary>
        /// The sort expression is not used, and GridViewBind runs its own query, so sorting only
        /// rebinds the grid.
        /// </summary>
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            string Sqlsort = "";
            Sqlsort = "select * from DB_wholesale";
            GridViewBind(Sqlsort);
        }

        /// <summary>
        /// Always loads every wholesale row and lets the GridView page them. It then refreshes the
        /// labels, the pager buttons and the page dropdown to match.
        /// </summary>
        private void GridViewBind(string Sqlsort)
        {
            string strsql = "select * from DB_wholesale";

            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strsql).Tables[0];

            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
            LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";
            // With no rows, all pager buttons and count labels are hidden.
            if (dt.Rows.Count == 0)
            {
                btnFirst.Visible = false;
                btnPrev.Visible = false;
                btnNext.Visible = false;
                btnLast.Visible = false;
                LblCurrentIndex.Visible = false;
                LblPageCount.Visible = false;
                LblRecordCount.Visible = false;
            }
            else
            {
                // With exactly one page, the navigation buttons are hidden but the labels stay.
                if (GridView1.PageCount == 1)
                {
                    btnFirst.Visible = false;
                    btnPrev.Visible = false;
                    btnNext.Visible = false;
                    btnLast.Visible = false;
                }
            }
            btnFirst.CommandName = "1";
            // Prev targets the 1-based page before the current one. At index 0 it stays on "1". At
            // index 3 (page 4) it is "3".
            btnPrev.CommandName = (GridView1.PageIndex == 0) ? "1" : GridView1.PageIndex.ToString();
            // Next is PageIndex + 2 as a 1-based page. For example, index 3 gives "5". A single
            // page gives "1".
            btnNext.CommandName = (GridView1.PageCount == 1) ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = GridView1.PageCount.ToString();
            // The dropdown is rebuilt on each bind so that its items always match the current
            // PageCount.
            ddlCurrentPage.Items.Clear();
            for (int i = 1; i <= this.GridView1.PageCount; i++)
            {
                ddlCurrentPage.Items.Add(i.ToString());
            }
            ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }

            if (!(IsPostBack))
            {
                GridViewBind("");
                this.Bind();
            }
        }
        protected void PagerButtonClick(object sender, EventArgs e)
        {
            // Subtracts 1 because CommandName holds a 1-based page number and PageIndex is
            // zero-based.
            GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            GridViewBind("");
        }
    }
}
