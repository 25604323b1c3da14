/*
 * Admin page that lists the current language's rows from DB_Comment1 in a paged GridView and
 * deletes comments, either one at a time through the query string or in bulk through row
 * checkboxes. On first load, Page_Load binds the grid and then runs Bind, which handles a
 * query-string delete. The pager buttons and the page drop-down set GridView1.PageIndex, then call
 * GridViewBind again. GridViewBind rebuilds the grid, the count labels, the button targets and the
 * page list from a fresh query each time.
 */
using System;
using System.Web;	
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Gift.Utile;
using Maticsoft.Common;
using System.Data;


namespace WebSite.admin.product
{
    public class comment_manage1 : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlInputText keyword;
        protected ImageButton ImageButton2;
        protected GridView GridView1;
        protected ImageButton ImageButton1;
        protected Label LblRecordCount;
        protected Label LblCurrentIndex;
        protected Label LblPageCount;
        protected LinkButton btnFirst;
        protected LinkButton btnPrev;
        protected LinkButton btnNext;
        protected LinkButton btnLast;
        protected DropDownList ddlCurrentPage;

        /// <summary>
        /// Turns any text that does not parse as a long into "0", so only digits reach the SQL. For
        /// example, "42" gives "42", while "12abc", null or a value too large for a long gives "0".
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            long number;
            return long.TryParse(value, out number) ? number.ToString() : "0";
        }

        private void Bind()
        {
            // Runs only when both cid and action are present. Any action redirects, but only "del"
            // deletes the comment first.
            if (Request.QueryString["cid"] != null && Request.QueryString["action"] != null)
            {
                if (Request.QueryString["action"].ToString() == "del")
                {
                    SQLAccess.DoSql("delete from DB_Comment1 where commentid=" + ToSqlNumber(Request.QueryString["cid"].ToString()));
                }
                // The script reloads the page without the query string. Response.End then stops
                // the rest of the page, so the grid that GridViewBind bound just before this
                // delete is never sent.
                Response.Write("<script language='javascript'>window.location.href='comment_manage1.aspx';</script>");
                Response.End();
            }
        }
        protected void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The drop-down lists pages 1..PageCount in order, so its zero-based SelectedIndex is
            // the GridView page index.
            GridView1.PageIndex =ddlCurrentPage.SelectedIndex ;
            GridViewBind("");
        }

        /// <summary>
        /// Rewrites raw cell values into readable text. Only rows that contain a CheckBox1 control
        /// are changed.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
            {
                CheckBox CheckAll;
                CheckAll = new CheckBox();
                CheckAll = (CheckBox)e.Row.FindControl("CheckBox1");
                if (CheckAll != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        // Column 6 holds the reply flag: "0" shows as unreplied and any other
                        // value as replied.
                        if (e.Row.Cells[6].Text.ToString() == "0")
                        {
                            e.Row.Cells[6].Text = "未回复";
                        }
                        else
                        {
                            e.Row.Cells[6].Text = "已回复";
                        }
                        // A type of "1" marks a product comment. Column 3 then holds the product
                        // id, which is looked up in DB_Shoppro.
                        if (e.Row.Cells[2].Text.ToString() == "1")
                        {
                            e.Row.Cells[2].Text = "商品";
                            string mysql;
                            mysql = "select * from DB_Shoppro where proid=" + e.Row.Cells[3].Text.ToString();
                            DataTable dt;
                            dt = new DataTable();
                            dt = SQLAccess.GreatDs(mysql).Tables[0];
                            if (dt.Rows.Count > 0)
                            {
                                // Turns the product cell into a link to the product's detail page.
                                // If no product matches the id, the raw id stays in the cell.
                                e.Row.Cells[3].Text = "<a href=" + fun.geturl1("") + "products_details.aspx?categoryid=" + re.webinfo2("", dt.Rows[0]["typeid"].ToString(), info.languages("")) + "&typeid=" + dt.Rows[0]["typeid"].ToString() + "&pid=" + dt.Rows[0]["proid"].ToString() + " target='_blank'>" + dt.Rows[0]["proname"].ToString() + "</a>";
                            }
                        }

                        // A member id of 0 shows as an anonymous user. Any other id is replaced by
                        // that member's login name, if the member is found.
                        if (e.Row.Cells[1].Text == "0")
                        {
                            e.Row.Cells[1].Text = "匿名用户";
                        }
                        else
                        {
                            string mysql;
                            mysql = "select * from DB_Member where memberid=" + e.Row.Cells[1].Text.ToString();
                            DataTable dt;
                            dt = new DataTable();
                            dt = SQLAccess.GreatDs(mysql).Tables[0];
                            if (dt.Rows.Count > 0)
                            {
                                e.Row.Cells[1].Text = dt.Rows[0]["memberlogin"].ToString();
                            }
                            // Hover highlighting is added only on rows whose commenter is not
                            // anonymous.
                            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                        }
                        if (e.Row.RowType == DataControlRowType.Header)
                        {
                            CheckAll.Attributes.Add("onclick", "SelectAll(this.checked)");
                        }
                    }
                    // Column 7 is hidden on every row that has the checkbox.
                    e.Row.Cells[7].Visible = false;
                }
            }
        }
        protected void GridView1_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e)
        {
            string mysql;
            mysql = "select * from DB_Comment1 where 1=1";
            if ((re.replace(keyword.Value)) != null)
            {
                mysql = mysql + " and content like '%" + re.replace(keyword.Value) + "%'";
            }
            GridViewBind(mysql);
        }
        private void GridViewBind(string Sqlsort)
        {
            // Every listing is limited to the current language, and to the keyword when one is
            // given.
            string mysql = "select * from DB_Comment1 where languages=" + info.languages("");
            if ((re.replace(keyword.Value)) != null)
            {
                mysql = mysql + " and content like '%" + re.replace(keyword.Value) + "%'";
            }
            DataTable dt2;
            dt2 = new DataTable();
            dt2 = SQLAccess.GreatDs(mysql).Tables[0];
            GridView1.DataSource = dt2.DefaultView;
            GridView1.DataBind();

            // The shown page number is PageIndex + 1, so PageIndex 0 displays as page 1. The
            // record total counts all matched rows, not only the rows on this page.
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1) + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount + "页";
            LblRecordCount.Text = "总计 " + dt2.Rows.Count + "个记录";

            // With no rows, all pager buttons and labels are hidden. With exactly one page, only
            // the buttons are hidden.
            if (dt2.Rows.Count == 0)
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

            //翻页数字
            btnFirst.CommandName = "1";
            // Each CommandName holds a 1-based page number. For example, with PageIndex 2 of 5
            // pages, Prev gets "2", Next gets "4" and Last gets "5". On the first page, Prev stays
            // at "1".
            btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : (GridView1.PageIndex).ToString();
            btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = (GridView1.PageCount).ToString();

            //页数列表
            ddlCurrentPage.Items.Clear();
            // The page list is rebuilt on every bind, then set to the current page so that it
            // stays in step with the grid.
            if (GridView1.PageCount > 0)
            {
                for (int i = 1; i <= GridView1.PageCount; i++)
                {
                    ddlCurrentPage.Items.Add(i.ToString());
                }
                ddlCurrentPage.SelectedIndex = GridView1.PageIndex ;
            }
        }

        /// <summary>
        /// Deletes each checked row on the current page. The row index is used to find that row's
        /// key in DataKeys.
        /// </summary>
        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox CheckBox1 = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (CheckBox1.Checked == true)
                {
                    SQLAccess.DoSql("DELETE FROM DB_comment1 where commentid=" + GridView1.DataKeys[i].Value + "");
                }
            }
            // Reloads the page, so the grid is bound again without the deleted rows.
            Response.Write("<script language=javascript>window.location.href='comment_manage1.aspx';</script>");
            Response.End();
        }

        protected void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            GridViewBind("");
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {

            // The client script's return value decides whether the delete postback goes ahead. If
            // it returns false, the click is cancelled.
            ImageButton1.Attributes["onclick"] = "return CheckSelect(true,'del');";
            if (!IsPostBack)
            {				
                // The grid is bound before Bind runs. If a query-string delete happens, Bind
                // redirects, so the page is reloaded without the deleted row.
                GridViewBind("");
                Bind();
            }
        }  
        protected void PagerButtonClick(object sender, System.EventArgs e)
        {
            // Converts the button's 1-based CommandName into a zero-based page index. For example,
            // "4" gives PageIndex 3.
            GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            GridViewBind("");
        }
    }
}
