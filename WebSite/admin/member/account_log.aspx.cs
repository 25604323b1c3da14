/*
 * Shows a member's score records in a paged grid, chosen by the mid query-string value, with a
 * summary line of that member's score totals. Each rebind reloads every row for the member and
 * lets the GridView page them. The pager buttons and the page drop-down set PageIndex and then
 * rebind, and the rebind rewrites the buttons' target pages and the drop-down items from the new
 * page count.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.member
{
    public partial class account_log : BaseAdmin
    {
        /// <summary>
        /// A missing or non-numeric mid yields 0, because TryParse sets the out value to zero when
        /// it fails.
        /// </summary>
        private int MemberId
        {
            get
            {
                int mid;
                int.TryParse(Request.QueryString["mid"], out mid);
                return mid;
            }
        }
        /// <summary>
        /// Fills the summary label from the first matching member row and skips members whose flag
        /// is 2. When no row matches, the label is left unchanged.
        /// </summary>
        private void Bind()
        {
            string sql = "select memberlogin,score1,score2,score3 from DB_Member where memberid=" + MemberId + " and isnull(flag,0)!=2 ";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                total.Text = "<font color='#666666'><strong>当前会员：</strong>" + dt.Rows[0]["memberlogin"].ToString() + " <strong>总积分：</strong>" + dt.Rows[0]["score1"].ToString() + "点 <strong>未完成订单占用：</strong>" + dt.Rows[0]["score2"].ToString() + "点 <strong>有效使用积分：</strong>" + dt.Rows[0]["score3"].ToString() + " 点</font>";

            }
        }
        /// <summary>
        /// Drop-down item indexes match zero-based page indexes, because GridViewBind adds one item
        /// per page starting at 1.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind(string.Empty);
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only rows that contain a CheckBox1 control are handled. Data rows get a hover
            // highlight that restores their own background on mouse-out, and the header checkbox
            // calls the SelectAll script.
            if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
            {
                CheckBox cb_d = new CheckBox();
                cb_d = (CheckBox)e.Row.FindControl("CheckBox1");
                if (cb_d != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        e.Row.Cells[1].Width = 180;
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else
                    {
                        if (e.Row.RowType == DataControlRowType.Header)
                        {
                            cb_d.Attributes.Add("onclick", "SelectAll(this.checked)");
                        }

                    }
                }
            }

        }
        /// <summary>
        /// GridViewBind builds its own query and never reads Sqlsort, so this rebinds the same rows
        /// in the same order.
        /// </summary>
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortCmd;
            sortCmd = "select * from DB_Score where memberid=" + MemberId + "";
            GridViewBind(sortCmd);
        }
        private void GridViewBind(string Sqlsort)
        {
            string sql = "select * from DB_Score where memberid=" + MemberId + "";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();
            //把当前页,总页数,总记录数显示在Lable中
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
            LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";
            // With no rows, every pager button and label is hidden. With a single page, only the
            // buttons are hidden.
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


            // CommandName holds a one-based page that PagerButtonClick turns into a zero-based
            // index. For example, at PageIndex 2 of 5 pages, Prev gets 2 and Next gets 4, which
            // become indexes 1 and 3.
            btnFirst.CommandName = "1";
            btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : GridView1.PageIndex.ToString();
            btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = GridView1.PageCount.ToString();
            // 首先清空ddlCurrentPgae中的项
            ddlCurrentPage.Items.Clear();
            // 然后重新创建ddlCurrentPgae中的项
            for (int i = 1; i <= GridView1.PageCount; i++)
            {
                ddlCurrentPage.Items.Add(i.ToString());
            }
            //并把ddlCurrentPgae的当前项设为GridView1的当前页
            ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
        }
        protected void Page_Load(object sender, EventArgs e)
        {

            // Binding runs only on first load and only when mid is present. Postbacks rebind
            // through the event handlers.
            if (!IsPostBack && Request.QueryString["mid"] != null)
            {
                GridViewBind(string.Empty);
                Bind();
            }

        }
        protected void PagerButtonClick(object sender, EventArgs e)
        {
            GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            GridViewBind(string.Empty);
        }
    }
}
