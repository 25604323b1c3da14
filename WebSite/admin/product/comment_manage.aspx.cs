/*
 * Lists comments from DB_Comment for the current language in a paged GridView, optionally narrowed
 * by the keyword box to comments whose content contains the text. Page_Load checks the comment
 * permission and, on a first request, binds the grid and handles a delete link through Bind. Row
 * binding replaces raw ids and flags with readable text and looks up the member and product for
 * each row. Pager buttons carry 1-based target pages in their CommandName, and the search button
 * rebinds with the current keyword.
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
    public partial class comment_manage : BaseAdmin
    {
        /// <summary>
        /// Only action "del" with an integer cid deletes; any request with both parameters is still
        /// redirected to the bare page, and Response.End stops the grid bound earlier from
        /// rendering.
        /// </summary>
        private void Bind()
        {
            if (Request.QueryString["cid"] != null && Request.QueryString["action"] != null)
            {
                if (Request.QueryString["action"].ToString() == "del")
                {
                    int cid;
                    if (int.TryParse(Request.QueryString["cid"].ToString(), out cid))
                    {
                        SQLAccess.DoSql("delete from DB_Comment where commentid=" + cid);
                    }
                }
                Response.Write("<script language='javascript'>window.location.href='comment_manage.aspx';</script>");
                Response.End();
            }
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The zero-based dropdown index equals PageIndex because items are pages 1..PageCount
            // in order.
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind("");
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
                        // Cell 6 holds the reply flag: "0" shows as unreplied and any other value
                        // as replied.
                        if (e.Row.Cells[6].Text.ToString() == "0")
                        {
                            e.Row.Cells[6].Text = "未回复";
                        }
                        else
                        {
                            e.Row.Cells[6].Text = "已回复";
                        }
                        // Type "1" marks a product comment; cell 3 then holds the product id,
                        // which becomes a link to the storefront details page in a new window. If
                        // no product matches, the raw id stays.
                        if (e.Row.Cells[2].Text.ToString() == "1")
                        {
                            e.Row.Cells[2].Text = "商品";
                            string sqlpro = "select * from DB_Shoppro where proid=" + e.Row.Cells[3].Text.ToString();
                            DataTable dbpro = new DataTable();
                            dbpro = SQLAccess.GreatDs(sqlpro).Tables[0];

                            if (dbpro.Rows.Count > 0)
                            {
                                e.Row.Cells[3].Text = "<a href=" + fun.geturl1("") + "products_details.aspx?pid=" + dbpro.Rows[0]["proid"].ToString() + " target='_blank'>" + dbpro.Rows[0]["proname"].ToString() + "</a>";
                            }
                        }
                        // Member id 0 is shown as an anonymous user; otherwise the member's login
                        // replaces the id when a matching member exists.
                        if (e.Row.Cells[1].Text == "0")
                        {
                            e.Row.Cells[1].Text = "匿名用户";
                        }
                        else
                        {
                            // This lookup, like the product lookup, runs one extra query per bound
                            // row.
                            string sqlmember = "select * from DB_Member where memberid=" + e.Row.Cells[1].Text.ToString();
                            DataTable dbmember = new DataTable();
                            dbmember = SQLAccess.GreatDs(sqlmember).Tables[0];
                            if (dbmember.Rows.Count > 0)
                            {
                                e.Row.Cells[1].Text = dbmember.Rows[0]["memberlogin"].ToString();
                            }
                            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                        }
                    }
                    else
                    {
                        if (e.Row.RowType == DataControlRowType.Header)
                        {
                            chk.Attributes.Add("onclick", "SelectAll(this.checked)");
                        }
                    }
                    // Cell 7 is hidden for the header and data rows.
                    e.Row.Cells[7].Visible = false;
                }
            }
        }

        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            String Sqlsorts = "";
            Sqlsorts = "select * from DB_Comment where languages=" + info.languages("");
            if (re.replace(keyword.Value) != null)
            {
                Sqlsorts = Sqlsorts + " and content like '%" + re.replace(keyword.Value) + "%'";
            }
            GridViewBind(Sqlsorts);
        }

        private void GridViewBind(String Sqlsort)
        {
            // The keyword filter is applied on every bind, so paging and rebinding keep the
            // current search.
            String Sqls = "select * from DB_Comment where languages=" + info.languages("");
            if (re.replace(keyword.Value) != null)
            {
                Sqls = Sqls + " and content like '%" + re.replace(keyword.Value) + "%'";
            }
            DataTable dbc = new DataTable();
            dbc = SQLAccess.GreatDs(Sqls).Tables[0];
            GridView1.DataSource = dbc.DefaultView;
            GridView1.DataBind();
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1) + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount + "页";
            // Counts all matching comments, not just those on the current page.
            LblRecordCount.Text = "总计 " + Convert.ToString(dbc.Rows.Count) + "个记录";
            // No results hide the whole pager; a single page hides only the navigation buttons.
            if (dbc.Rows.Count == 0)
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

            btnFirst.CommandName = "1";
            // Example on page 3 of 4 (PageIndex 2): Prev gets "2" and Next gets "4", which become
            // PageIndex 1 and 3 in PagerButtonClick.
            btnPrev.CommandName = ((GridView1.PageIndex == 0) ? "1" : GridView1.PageIndex.ToString());
            btnNext.CommandName = ((GridView1.PageCount == 1) ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString());
            btnLast.CommandName = GridView1.PageCount.ToString();

            ddlCurrentPage.Items.Clear();
            // With no rows PageCount is 0, so the dropdown is left empty and no selection is set.
            if (GridView1.PageCount > 0)
            {
                for (int i = 1; i <= GridView1.PageCount; i++)
                    ddlCurrentPage.Items.Add(i.ToString());
                ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
            }



        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Only the rows on the current page are visited, so a bulk delete affects only the
            // checked rows that are shown.
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cbItem = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");

                if (cbItem.Checked)
                {
                    // DataKeys[i] supplies the comment id for row i.
                    SQLAccess.DoSql("DELETE FROM DB_comment where commentid=" + GridView1.DataKeys[i].Value + "");
                }
            }
            Response.Write("<script language=javascript>window.location.href='comment_manage.aspx';</script>");
            Response.End();
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            // Rebinds with the current keyword while keeping the current PageIndex.
            GridViewBind("");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The client-side CheckSelect result decides whether the delete postback happens.
            ImageButton1.Attributes["onclick"] = "return CheckSelect(true,'del');";
            //用户权限验证
            ValidateLoginRule(Gift.Model.ENUM.ERule.评论);
            if (!IsPostBack)
            {
                // Binding first and then calling Bind lets a delete link's redirect replace the
                // page that was just bound.
                GridViewBind("");
                Bind();
            }
        }

        protected void PagerButtonClick(object sender, EventArgs e)
        {
            // Converts the 1-based page stored by GridViewBind back to a zero-based PageIndex.
            GridView1.PageIndex = System.Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            GridViewBind("");
        }
    }
}
