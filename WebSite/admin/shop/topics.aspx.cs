/*
 * Lists DB_Topic rows for the current language in a paged GridView and lets an admin toggle each
 * row's visible and isnew flags, delete a single row, or delete the checked rows. Page_Load sends
 * anyone without Session["Adminlogin"] to the login page. On the first request it binds the grid,
 * then calls Bind, which carries out any tid/action request and reloads topics.aspx. RowDataBound
 * turns the flag cells into links back to this page that carry the id from hidden cell 5. The
 * current page lives in GridView1.PageIndex; the pager buttons hold 1-based target pages in
 * CommandName, and the dropdown mirrors the page index.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CuteEditor;

namespace WebSite.admin.shop
{
    public partial class topics : System.Web.UI.Page
    {
        #region 操作函数
        /// <summary>
        /// Runs only when both tid and action are present; a tid that does not parse, or an unknown
        /// action, changes nothing but still reloads the page.
        /// </summary>
        private void Bind()
        {
            if (Request.QueryString["tid"] != null && Request.QueryString["action"] != null)
            {
                int tid;
                if (int.TryParse(Request.QueryString["tid"].ToString(), out tid))
                {
                    // The yes link is rendered when a flag is True, so yes1/yes2 clear the flag
                    // and no1/no2 set it, which makes each link act as a toggle.
                    if (Request.QueryString["action"].ToString() == "yes1")
                    {
                        SQLAccess.DoSql("update DB_Topic set visible=0 where topicid=" + tid.ToString());
                    }
                    if (Request.QueryString["action"].ToString() == "no1")
                    {
                        SQLAccess.DoSql("update DB_Topic set visible=1 where topicid=" + tid.ToString());
                    }
                    if (Request.QueryString["action"].ToString() == "yes2")
                    {
                        SQLAccess.DoSql("update DB_Topic set isnew=0 where topicid=" + tid.ToString());
                    }
                    if (Request.QueryString["action"].ToString() == "no2")
                    {
                        SQLAccess.DoSql("update DB_Topic set isnew=1 where topicid=" + tid.ToString());
                    }
                    if (Request.QueryString["action"].ToString() == "del")
                    {
                        SQLAccess.DoSql("delete from DB_Topic where topicid=" + tid.ToString());
                    }
                }
                // Reloading topics.aspx without the query string drops tid and action, and
                // Response.End stops the grid already bound in Page_Load from rendering.
                Response.Write("<script language='javascript'>window.location.href='topics.aspx';</script>");
                Response.End();
            }
        }
        #endregion
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are added 1..PageCount in order, so the selected item index equals the
            // zero-based page index.
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind("");
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                CheckBox cb = new CheckBox();
                cb = (CheckBox)e.Row.FindControl("CheckBox1");
                // Rows without a CheckBox1 control are left untouched, including their id column.
                if (cb != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        e.Row.Cells[1].Width = 180;
                        // Example: a row with id 7 and visible True gets action=yes1&tid=7, which
                        // Bind turns into visible=0.
                        if (e.Row.Cells[3].Text == "True") { e.Row.Cells[3].Text = "<a href=topics.aspx?action=yes1&amp;tid=" + e.Row.Cells[5].Text + "><img src='../images/yes.gif' border='0' /></a>"; }
                        else { e.Row.Cells[3].Text = "<a href=topics.aspx?action=no1&amp;tid=" + e.Row.Cells[5].Text + "><img src='../images/no.gif' border='0' /></a>"; }
                        if (e.Row.Cells[4].Text == "True") { e.Row.Cells[4].Text = "<a href=topics.aspx?action=yes2&amp;tid=" + e.Row.Cells[5].Text + "><img src='../images/yes.gif' border='0' /></a>"; }
                        else { e.Row.Cells[4].Text = "<a href=topics.aspx?action=no2&amp;tid=" + e.Row.Cells[5].Text + "><img src='../images/no.gif' border='0' /></a>"; }
                        // Captures the row's own background colour at bind time so the mouse-out
                        // handler can restore it.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else
                    {
                        // The header checkbox drives the client-side SelectAll for all row
                        // checkboxes.
                        cb.Attributes.Add("onclick", "SelectAll(this.checked)");
                    }
                    // Hidden only after cells 3 and 4 have read the id from it.
                    e.Row.Cells[5].Visible = false;
                }
            }
        }
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            //排序
            string Sqlsort = "";
            Sqlsort = "select * from DB_Topic where languages=" + Maticsoft.Common.info.languages("") + " and location=1";
            GridViewBind(Sqlsort);
        }
        //GridView绑定
        private void GridViewBind(string Sqlsort)
        {
            // Reloads every row for the language on each call; the GridView's built-in paging
            // picks the slice for PageIndex.
            string sql = "select * from DB_Topic where languages=" + Maticsoft.Common.info.languages("");
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            string Sqlstr = "select * from DB_Topic where languages=" + Maticsoft.Common.info.languages("");

            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
            LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";

            //没有数据源的时候不显示分页链接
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
                // With one page the navigation buttons are hidden, but the labels stay.
                if (GridView1.PageCount == 1)
                {
                    btnFirst.Visible = false;
                    btnPrev.Visible = false;
                    btnNext.Visible = false;
                    btnLast.Visible = false;
                }
            }

            //设置每一个分页的CommandName
            btnFirst.CommandName = "1";
            // Values are 1-based pages that PagerButtonClick converts back. Example: PageIndex 2
            // of 5 gives Prev "2", Next "4" and Last "5".
            btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : GridView1.PageIndex.ToString();
            btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = GridView1.PageCount.ToString();

            //将DropDownList中页的数目清空
            ddlCurrentPage.Items.Clear();
            //为DropDownList添加上与Gridview中页数相等的项
            for (int i = 1; i <= GridView1.PageCount; i++)
            {
                ddlCurrentPage.Items.Add(i.ToString());
            }
            //DropDownList的当前选项总为Gridview当前的页号
            ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
        }
        /// <summary>
        /// Walks only the rows of the current page and takes each row's id from the grid's data key
        /// at the same index.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (cb.Checked == true)
                {
                   
                    SQLAccess.DoSql("DELETE FROM DB_Topic where topicid=" + GridView1.DataKeys[i].Value);
                }
            }
            // Reloads the page so the grid is rebound without the deleted rows.
            Response.Write("<script language=javascript>window.location.href='topics.aspx';</script>");
            Response.End();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            // Routes the click through the client-side CheckSelect; if it returns false, the
            // postback is cancelled.
            ImageButton2.Attributes["onclick"] = "return CheckSelect(true,'del');";
            if (!IsPostBack)
            {
                // The grid is bound before Bind runs; when an action is present, Bind ends the
                // response and the reload rebinds with the updated data. Postbacks skip both
                // calls.
                GridViewBind("");
                Bind();
            }
        }
        protected void PagerButtonClick(object sender, EventArgs e)
        {
            GridView1.PageIndex = Convert.ToInt32((sender as LinkButton).CommandName) - 1;
            GridViewBind("");
        }
    }
}
