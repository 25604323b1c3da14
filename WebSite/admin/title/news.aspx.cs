/*
 * Runs the admin page that lists, filters, pages, toggles and deletes news records in DB_News for
 * the current language. Page_Load checks the news-management rule, then on first load fills the
 * category dropdown, binds the grid and applies any action carried in the query string. Row
 * binding turns the visible and isnew flags into links that call this page back with an action and
 * the news id. Bind then runs the matching update or delete and reloads the page without the query
 * string. GridViewBind is the single place that queries the data and refreshes the pager buttons,
 * labels and page dropdown.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace WebSite.admin.title
{
    /// <summary>
    /// news 的摘要说明。
    /// </summary>
    public partial class news : BaseAdmin
    {

        /// <summary>
        /// Applies a flag change or delete named by the action and nid query values, then sends the
        /// browser back to the bare page. For example, action=yes1&amp;nid=5 sets visible=0 for
        /// news 5. An nid that does not parse leaves nid at 0.
        /// </summary>
        private void Bind()
        {
            if (Request.QueryString["nid"] != null && Request.QueryString["action"] != null)
            {
                long nid;
                long.TryParse(Request.QueryString["nid"], out nid);
                if (Request.QueryString["action"].ToString() == "yes1")
                {
                    base.SQLAccess.DoSql("update DB_News set visible=0 where newsid=" + nid.ToString());
                }
                if (Request.QueryString["action"].ToString() == "no1")
                {
                    base.SQLAccess.DoSql("update DB_News set visible=1 where newsid=" + nid.ToString());
                }
                if (Request.QueryString["action"].ToString() == "yes2")
                {
                    base.SQLAccess.DoSql("update DB_News set isnew=0 where newsid=" + nid.ToString());
                }
                if (Request.QueryString["action"].ToString() == "no2")
                {
                    base.SQLAccess.DoSql("update DB_News set isnew=1 where newsid=" + nid.ToString());
                }
                if (Request.QueryString["action"].ToString() == "del")
                {
                    // The del action removes the news row and its DB_pronew rows by the same id.
                    base.SQLAccess.DoSql("delete from DB_News where newsid=" + nid.ToString());
                    base.SQLAccess.DoSql("delete from DB_pronew where newsid=" + nid.ToString());
                }
                // Reloading news.aspx without the query string shows the list after the change and
                // stops the action from running again.
                Response.Write("<script language='javascript'>window.location.href='news.aspx';</script>");
                Response.End();
            }
        }

        #region 栏目下拉菜单循环
        /// <summary>
        /// 栏目下拉菜单循环
        /// </summary>
        private void Display(string parentid, string space)
        {
            // Loads one level of categories under parentid, in classorder order, limited to the
            // current language.
            string SQLStatement = "Select * From DB_Newsclass Where parentid =" + parentid + " and languages=" + info.languages("") + " Order By classorder";
            DataTable TB = new DataTable();
            TB = base.SQLAccess.GreatDs(SQLStatement).Tables[0];
            if (TB.Rows.Count > 0)
            {
                foreach (DataRow row in TB.Rows)
                {
                    this.typeid.Items.Add(new ListItem(space + row["classname"].ToString(), row["classid"].ToString()));
                    // Recurses so that each child follows its parent, with "|-" added in front of
                    // the prefix. Starting from "|--", a child shows as "|-|--name" and a
                    // grandchild as "|-|-|--name".
                    Display(row["classid"].ToString(), "|-" + space);
                }
            }
        }
        #endregion

        /// <summary>
        /// Hides the inherited member with a version cast to the site's global_asax type.
        /// </summary>
        protected new global_asax ApplicationInstance
        {
            get { return (global_asax)this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Hides the inherited Profile with a version cast to DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Page dropdown items are numbered from 1, so the selected index equals the zero-based
            // grid page index.
            this.GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind("");
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                HyperLink link = (HyperLink)e.Row.FindControl("HyperLink1");
                CheckBox chk = new CheckBox();
                chk = (CheckBox)e.Row.FindControl("CheckBox1");
                // The checkbox null test skips header or data rows whose template lacks CheckBox1.
                if (chk != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        // Cell 7 holds the tid value and cell 6 the news id. Both are read here
                        // before they are hidden below.
                        link.NavigateUrl = fun.geturl1("") + "news_01.aspx?tid=" + e.Row.Cells[7].Text + "&nid=" + e.Row.Cells[6].Text;
                        e.Row.Cells[1].Width = 180;

                        #region 格式化 样式
                        // Replaces the class id in cell 2 with its class name, using one query for
                        // each bound row.
                        string SQLstatement = "select * from DB_Newsclass where classid=" + e.Row.Cells[2].Text.ToString();
                        DataTable TB = new DataTable();
                        TB = base.SQLAccess.GreatDs(SQLstatement).Tables[0];
                        if (TB.Rows.Count > 0)
                        {
                            e.Row.Cells[2].Text = TB.Rows[0]["classname"].ToString();
                        }
                        // A True cell becomes a link with action yes1, which Bind handles by
                        // setting visible=0. A False cell gets no1, which sets it to 1, so each
                        // click flips the flag.
                        if (e.Row.Cells[3].Text == "True")
                        {
                            e.Row.Cells[3].Text = "<a href=news.aspx?action=yes1&amp;nid=" + e.Row.Cells[6].Text + "><img src='../images/yes.gif' border='0' /></a>";
                        }
                        else
                        {
                            e.Row.Cells[3].Text = "<a href=news.aspx?action=no1&amp;nid=" + e.Row.Cells[6].Text + "><img src='../images/no.gif' border='0' /></a>";
                        }
                        // Same toggle for isnew, using the yes2 and no2 actions.
                        if (e.Row.Cells[4].Text == "True")
                        {
                            e.Row.Cells[4].Text = "<a href=news.aspx?action=yes2&amp;nid=" + e.Row.Cells[6].Text + "><img src='../images/yes.gif' border='0' /></a>";
                        }
                        else
                        {
                            e.Row.Cells[4].Text = "<a href=news.aspx?action=no2&amp;nid=" + e.Row.Cells[6].Text + "><img src='../images/no.gif' border='0' /></a>";
                        }
                        // Stores the row's own background colour so that moving the mouse out
                        // restores it after the grey hover.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                        #endregion
                    }
                    else
                    {
                        if (e.Row.RowType == DataControlRowType.Header)
                        {
                            // The header checkbox calls the page script SelectAll to check or
                            // clear every row.
                            chk.Attributes.Add("onclick", "SelectAll(this.checked)");
                        }
                    }
                    // Hides cells 6 and 7 in both header and data rows, so the columns stay
                    // aligned.
                    e.Row.Cells[6].Visible = false;
                    e.Row.Cells[7].Visible = false;
                }
            }
        }

        /// <summary>
        /// Builds a query string from the current category and keyword filters, then calls
        /// GridViewBind.
        /// </summary>
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            string Sqlsort = "";
            Sqlsort = "select * from DB_News where languages=" + info.languages("") + " ";
            if (this.typeid.SelectedValue.ToString() != "0")
            {
                Sqlsort = Sqlsort + " and typeid in (" + re.returnnewstype("", this.typeid.SelectedValue.ToString(), info.languages("")) + ")";
            }
            if (re.replace(this.keyword.Value.ToString()) != "")
            {
                Sqlsort = Sqlsort + " and newsname like '%" + re.replace(this.keyword.Value.ToString()) + "%'";
            }
            GridViewBind(Sqlsort);
        }

        /// <summary>
        /// Runs the filtered query, binds the grid, and rebuilds the pager controls from the
        /// resulting page index and page count.
        /// </summary>
        private void GridViewBind(string Sqlsort)
        {
            string SQLstatement = "select * from DB_News where languages=" + info.languages("");
            // A selected value of "0" skips the category filter.
            if (this.typeid.SelectedValue.ToString() != "0")
            {
                SQLstatement = SQLstatement + " and typeid in (" + re.returnnewstype(this.typeid.SelectedValue.ToString(), this.typeid.SelectedValue.ToString(), info.languages("")) + ")";
            }
            if (re.replace(this.keyword.Value.ToString()) != "")
            {
                SQLstatement = SQLstatement + " and newsname like '%" + re.replace(this.keyword.Value.ToString()) + "%'";
            }
            DataTable TB = new DataTable();
            TB = base.SQLAccess.GreatDs(SQLstatement).Tables[0];
            this.GridView1.DataSource = TB.DefaultView;
            this.GridView1.DataBind();
            this.LblCurrentIndex.Text = "当前第 " + (this.GridView1.PageIndex + 1).ToString() + "页";
            this.LblPageCount.Text = "共 " + this.GridView1.PageCount.ToString() + "页";
            this.LblRecordCount.Text = "总计 " + TB.Rows.Count.ToString() + "个记录";
            // With no rows, all pager buttons and labels are hidden. With exactly one page, only
            // the buttons are hidden.
            if (TB.Rows.Count == 0)
            {
                this.btnFirst.Visible = false;
                this.btnPrev.Visible = false;
                this.btnNext.Visible = false;
                this.btnLast.Visible = false;
                this.LblCurrentIndex.Visible = false;
                this.LblPageCount.Visible = false;
                this.LblRecordCount.Visible = false;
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
            // CommandName values are one-based page numbers that PagerButtonClick turns back into
            // indexes. For example, on page index 2 of 5: Prev is "2", Next is "4" and Last is
            // "5". On index 0, Prev stays "1".
            this.btnFirst.CommandName = "1";
            this.btnPrev.CommandName = this.GridView1.PageIndex == 0 ? "1" : this.GridView1.PageIndex.ToString();
            this.btnNext.CommandName = this.GridView1.PageCount == 1 ? this.GridView1.PageCount.ToString() : (this.GridView1.PageIndex + 2).ToString();
            this.btnLast.CommandName = this.GridView1.PageCount.ToString();
            // Refills the jump dropdown with 1 to PageCount and selects the current page.
            this.ddlCurrentPage.Items.Clear();
            if (GridView1.PageCount > 0)
            {
                for (int i = 1; i <= this.GridView1.PageCount; i++)
                {
                    this.ddlCurrentPage.Items.Add(i.ToString());
                }
                ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
            }
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            GridViewBind("");
        }

        #region 删除数据
        /// <summary>
        /// Deletes from DB_News each row whose checkbox is ticked. DataKeys[intidx] supplies the id
        /// for the row at that position.
        /// </summary>
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            for (int intidx = 0; intidx <= this.GridView1.Rows.Count - 1; intidx++)
            {
                CheckBox chk = (CheckBox)this.GridView1.Rows[intidx].FindControl("CheckBox1");

                if (chk.Checked == true)
                {
                    this.SQLAccess.DoSql("DELETE FROM DB_News where newsid=" + this.GridView1.DataKeys[intidx].Value);
                }
            }
            // Shows a confirmation alert, then reloads the page so the grid is queried again.
            Response.Write("<script language=javascript>alert('删除成功!');window.location.href='news.aspx';</script>");
            Response.End();
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // The login rule is checked on every request, including postbacks, before any data
            // work is done.
            base.ValidateLoginRule(Gift.Model.ENUM.ERule.newsmanage);
            if (!Page.IsPostBack)
            {
                // The category list must be filled before GridViewBind, because GridViewBind reads
                // typeid.SelectedValue. Bind runs last and may end the response with its redirect.
                Display("0", "|--");
                GridViewBind("");
                Bind();
            }
        }

        #region  分页功能

        protected void PagerButtonClick(object sender, System.EventArgs e)
        {
            // Converts the button's one-based CommandName back to a zero-based PageIndex, then
            // rebinds.
            this.GridView1.PageIndex = System.Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            GridViewBind("");
        }
        #endregion
    }
}
