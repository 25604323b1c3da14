/*
 * Admin page for listing, toggling, reordering and deleting rows of DB_Topic for the current
 * language, limited to location 0. Page_Load checks the login rule and, on first load, fills the
 * grid and pager through GridViewBind, then runs Bind. Bind handles the toggle and delete links
 * that GridView1_RowDataBound writes into each row. The pager buttons and the page drop-down both
 * go through GridViewBind. The two image buttons act on the checked rows and then reload the page.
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

namespace WebSite.admin.shop
{
    public partial class topic : BaseAdmin
    {
        /// <summary>
        /// Runs the action named in the query string for topic tid. Example: a row whose visible
        /// cell showed True got a yes1 link, so clicking it sets visible to 0, and no1 sets it back
        /// to 1. yes2 and no2 do the same for isnew, and del removes the row. The request is
        /// skipped unless tid parses as an int.
        /// </summary>
        private void Bind()
        {
            int tid;
            if (Request.QueryString["tid"] != null && Request.QueryString["action"] != null && int.TryParse(Request.QueryString["tid"], out tid))
            {
                if (Request.QueryString["action"].ToString() == "yes1")
                {
                    SQLAccess.DoSql("update DB_Topic set visible=0 where topicid=" + tid + "");
                }
                if (Request.QueryString["action"].ToString() == "no1")
                {
                    SQLAccess.DoSql("update DB_Topic set visible=1 where topicid=" + tid + "");
                }
                if (Request.QueryString["action"].ToString() == "yes2")
                {
                    SQLAccess.DoSql("update DB_Topic set isnew=0 where topicid=" + tid + "");
                }
                if (Request.QueryString["action"].ToString() == "no2")
                {
                    SQLAccess.DoSql("update DB_Topic set isnew=1 where topicid=" + tid + "");
                }
                if (Request.QueryString["action"].ToString() == "del")
                {
                    SQLAccess.DoSql("delete from DB_Topic where topicid=" + tid + "");
                }
                // Sends the browser back to topic.aspx without a query string, so a refresh does
                // not run the action again. Response.End then stops the rest of the page.
                Response.Write("<script language='javascript'>window.location.href='topic.aspx';</script>");
                Response.End();
            }
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are pages 1 to PageCount in order, so the selected index equals the zero-based
            // PageIndex.
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind("");
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only rows that contain CheckBox1 are changed, whether data rows or the header.
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                CheckBox CheckBox1 = new CheckBox();
                CheckBox1 = (CheckBox)e.Row.FindControl("CheckBox1");
                if (CheckBox1 != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {

                        // Cell 3 holds visible, cell 4 holds isnew and cell 5 holds topicid. The
                        // links need cell 5's text, so it is read before cell 5 is hidden below.
                        e.Row.Cells[1].Width = 180;
                        if (e.Row.Cells[3].Text == "True")
                        {
                            e.Row.Cells[3].Text = "<a href=topic.aspx?action=yes1&amp;tid=" + e.Row.Cells[5].Text + "><img src='../images/yes.gif' border='0' /></a>";
                        }
                        else
                        {
                            e.Row.Cells[3].Text = "<a href=topic.aspx?action=no1&amp;tid=" + e.Row.Cells[5].Text + "><img src='../images/no.gif' border='0' /></a>";
                        }
                        if (e.Row.Cells[4].Text == "True")
                        {
                            e.Row.Cells[4].Text = "<a href=topic.aspx?action=yes2&amp;tid=" + e.Row.Cells[5].Text + "><img src='../images/yes.gif' border='0' /></a>";
                        }
                        else
                        {
                            e.Row.Cells[4].Text = "<a href=topic.aspx?action=no2&amp;tid=" + e.Row.Cells[5].Text + "><img src='../images/no.gif' border='0' /></a>";
                        }


                        // On mouse out, the row goes back to whatever background color its style
                        // held when it was bound.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else if (e.Row.RowType == DataControlRowType.Header)
                    {
                        // SelectAll is a client-side script function that is expected to tick or
                        // clear every row checkbox.
                        CheckBox1.Attributes.Add("onclick", "SelectAll(this.checked)");
                    }
                    e.Row.Cells[5].Visible = false;
                }
            }
        }

        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            string Sqlsort = "";
            Sqlsort = "select * from DB_Topic where languages=" + info.languages("") + " and location=0";
            GridViewBind(Sqlsort);
        }

        private void GridViewBind(string Sqlsort)
        {
            // Reloads the whole filtered table on every call; the GridView shows only the page at
            // PageIndex.
            string strsql = "select * from DB_Topic where languages=" + info.languages("") + " and location=0 order by topicorder";

            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strsql).Tables[0];
            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
            LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";
            // With no rows the pager and labels are hidden; with a single page only the buttons
            // are hidden.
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
            // Each CommandName holds a one-based page number that PagerButtonClick turns back into
            // an index. Example: PageIndex 2 of 5 gives Prev "2" and Next "4", which lead to
            // indexes 1 and 3. On the first page Prev stays at "1".
            btnFirst.CommandName = "1";
            btnPrev.CommandName = (GridView1.PageIndex == 0) ? "1" : GridView1.PageIndex.ToString();
            btnNext.CommandName = (GridView1.PageCount == 1) ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = GridView1.PageCount.ToString();
            ddlCurrentPage.Items.Clear();
            for (int i = 1; i <= this.GridView1.PageCount; i++)
            {
                ddlCurrentPage.Items.Add(i.ToString());
            }
            ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // GridView1.Rows holds only the current page, and DataKeys[i] gives the topicid of the
            // same row i.
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox CheckBox1 = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (CheckBox1.Checked)
                {
                    SQLAccess.DoSql("DELETE FROM DB_Topic where topicid=" + GridView1.DataKeys[i].Value + "");
                }
            }
            Response.Write("<script language=javascript>window.location.href='topic.aspx';</script>");
            Response.End();
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox CheckBox1 = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                TextBox t1 = (TextBox)GridView1.Rows[i].FindControl("TextBox1");
                if (CheckBox1.Checked)
                {
                    // The new order value comes from the row's TextBox1, passed through
                    // re.replace, and only checked rows are updated.
                    SQLAccess.DoSql("update DB_Topic set topicorder=" + re.replace(t1.Text) + "  where topicid=" + GridView1.DataKeys[i].Value + "");
                }
            }
            Response.Write("<script language=javascript>alert('更新成功!');window.location.href='topic.aspx';</script>");
            Response.End();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // These handlers call CheckSelect in the browser and cancel the postback when it
            // returns false.
            ImageButton1.Attributes["onclick"] = "return CheckSelect(true,'update');";
            ImageButton2.Attributes["onclick"] = "return CheckSelect(true,'del');";

            // The login rule is checked before any binding or any query-string action runs.
            ValidateLoginRule(ERule.shop_wholesale_list);
            if (!(IsPostBack))
            {
                GridViewBind("");

                // Runs after the first bind. When an action is present it redirects and ends the
                // response.
                this.Bind();
            }
        }
        protected void PagerButtonClick(object sender, EventArgs e)
        {
            // Turns the one-based CommandName into a zero-based index, so "1" goes to PageIndex 0.
            GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            GridViewBind("");
        }
    }

}
