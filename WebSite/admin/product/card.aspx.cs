/*
 * Admin list of DB_Card rows in a paged GridView with a hand-built pager, per-row checkboxes for
 * bulk delete and a single-card delete through the query string. Page_Load binds the grid on first
 * load and then lets Bind act on cid and action, which ends with a redirect to the bare card.aspx.
 * The pager links and the page drop-down set GridView1.PageIndex and rebind. GridViewBind reloads
 * the whole table on each call and rebuilds the labels, link targets and drop-down from the grid's
 * paging state.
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
    public class card : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected GridView GridView1;
        protected ImageButton ImageButton2;
        protected Label LblRecordCount;
        protected Label LblCurrentIndex;
        protected Label LblPageCount;
        protected LinkButton btnFirst;
        protected LinkButton btnPrev;
        protected LinkButton btnNext;
        protected LinkButton btnLast;
        protected DropDownList ddlCurrentPage;

        private void Bind()
        {
            // Runs only when both cid and action are present; only "del" deletes, but any action
            // value redirects to card.aspx, which drops the query string so a refresh does not
            // repeat the delete.
            if (Request.QueryString["cid"] != null && Request.QueryString["action"] != null)
            {
                if (Request.QueryString["action"].ToString() == "del")
                {
                    SQLAccess.DoSql("delete from DB_Card where cardid=" + Convert.ToInt32(Request.QueryString["cid"].ToString()));
                }
                Response.Write("<script language='javascript'>window.location.href='card.aspx';</script>");
                Response.End();
            }
        }
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            this.GridViewBind("");
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data and header rows that contain a CheckBox1 control are handled.
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                CheckBox CheckAll = new CheckBox();
                CheckAll = (CheckBox)e.Row.FindControl("CheckBox1");
                if (CheckAll != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        // Column 4 holds a numeric card state that is replaced by its label: 0 not
                        // produced, 1 opened, 2 used, 3 expired, 4 not activated; any other text
                        // is left as it is.
                        if (e.Row.Cells[4].Text == 1.ToString())
                        {
                            e.Row.Cells[4].Text = "已开卡";
                        }
                        else if (e.Row.Cells[4].Text == 2.ToString())
                        {
                            e.Row.Cells[4].Text = "已使用";
                        }
                        else if (e.Row.Cells[4].Text == 3.ToString())
                        {
                            e.Row.Cells[4].Text = "已失效";
                        }
                        else if (e.Row.Cells[4].Text == 0.ToString())
                        {
                            e.Row.Cells[4].Text = "未生产";
                        }
                        else if (e.Row.Cells[4].Text == 4.ToString())
                        {
                            e.Row.Cells[4].Text = "未激活";
                        }
                        // The mouse-out handler restores the row's inline background colour as
                        // read at bind time, undoing the grey mouse-over highlight.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else if (e.Row.RowType == DataControlRowType.Header)
                    {
                        // The header checkbox calls the page script SelectAll with its checked
                        // state.
                        CheckAll.Attributes.Add("onclick", "SelectAll(this.checked)");
                    }
                }
            }
        }
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            string SortStr = "";
            SortStr = "select * from DB_Card";
            this.GridViewBind(SortStr);
        }
        private void GridViewBind(string Sqlsort)
        {
            string Sq = "select * from DB_Card";
            DataTable dt = new DataTable();
            // The full table is loaded on every bind and the GridView pages it in memory, so the
            // record count label counts all cards, not only the current page.
            dt = SQLAccess.GreatDs(Sq).Tables[0];
            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
            LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";
            // With no rows the four links and all three labels are hidden; with a single page only
            // the four links are hidden.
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
                if (GridView1.PageCount == 1)
                {
                    btnFirst.Visible = false;
                    btnPrev.Visible = false;
                    btnNext.Visible = false;
                    btnLast.Visible = false;
                }

            }
            // CommandName holds a 1-based target page that PagerButtonClick turns into a
            // zero-based index. For example, on PageIndex 2 of 5 pages Prev gets "2" (index 1) and
            // Next gets "4" (index 3); on the first page Prev stays "1".
            btnFirst.CommandName = "1";
            btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : GridView1.PageIndex.ToString();
            btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = GridView1.PageCount.ToString();
            // Items 1..PageCount are added in order, so an item's position equals its zero-based
            // page index, which DropDownList1_SelectedIndexChanged uses directly.
            ddlCurrentPage.Items.Clear();
            for (int i = 1; i <= GridView1.PageCount; i++)
            {
                ddlCurrentPage.Items.Add(i.ToString());
            }
            ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Only rows on the displayed page are examined; DataKeys[i] gives the key of the same
            // row i.
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (cb.Checked)
                {
                    SQLAccess.DoSql("DELETE FROM DB_Card where cardid=" + GridView1.DataKeys[i].Value + "");
                }
            }
            // The redirect reloads the list from scratch, so deleted rows vanish and a refresh
            // does not replay the postback.
            Response.Write("<script language=javascript>window.location.href='card.aspx';</script>");
            Response.End();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // The click posts back only if the client function CheckSelect returns true.
            this.ImageButton2.Attributes["onclick"] = "return CheckSelect(true,'del');";
            if (!IsPostBack)
            {
                // The grid is bound before Bind runs, but when Bind deletes or redirects, its
                // Response.End ends the request before rendering, so only the redirect script
                // reaches the browser.
                this.GridViewBind("");
                this.Bind();
            }
        }
        protected void PagerButtonClick(object sender, EventArgs e)
        {
            // Subtracting 1 turns the 1-based CommandName set in GridViewBind into the grid's
            // zero-based PageIndex before the rebind.
            GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            this.GridViewBind("");
        }
    }
}
