/*
 * Serves the admin listing of brand rows from DB_Pinpai for the current language as a paged
 * GridView with per-row visibility toggles and checkbox-driven bulk delete and reorder. Page_Load
 * checks the brand-management permission, then on a first request binds the grid and runs any
 * query-string action through Bind. Every action that changes data writes a script that reloads
 * brand.aspx without parameters and ends the response. GridViewBind stores each pager button's
 * target page, 1-based, in its CommandName, and PagerButtonClick converts it back to a zero-based
 * PageIndex.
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
    public partial class brand : BaseAdmin
    {
        /// <summary>
        /// Handles the links built in GridView1_RowDataBound; the action runs only when pinpaiid
        /// parses as an integer, but any request carrying both parameters is redirected.
        /// </summary>
        private void Bind()
        {
            if (Request.QueryString["pinpaiid"] != null && Request.QueryString["action"] != null)
            {
                int pinpaiid;
                bool validId = int.TryParse(Request.QueryString["pinpaiid"].ToString(), out pinpaiid);
                // The "yes" icon marks a visible brand, so "yes" hides it (visible=0) and "no"
                // shows it again (visible=1), making each icon a toggle.
                if (validId && Request.QueryString["action"].ToString() == "yes")
                {
                    SQLAccess.DoSql("update DB_pinpai set visible=0 where pinpaiid=" + pinpaiid);
                }
                if (validId && Request.QueryString["action"].ToString() == "no")
                {
                    SQLAccess.DoSql("update DB_pinpai set visible=1 where pinpaiid=" + pinpaiid);
                }
                if (validId && Request.QueryString["action"].ToString() == "del")
                {
                    SQLAccess.DoSql("delete from DB_pinpai where pinpaiid=" + pinpaiid);
                    // Also removes DB_Propei rows whose proids equals the deleted brand id.
                    SQLAccess.DoSql("delete from DB_Propei where proids=" + pinpaiid);
                }
                // Reloading without the query string keeps a refresh from repeating the action,
                // and Response.End stops the grid bound earlier in Page_Load from being rendered.
                Response.Write("<script language='javascript'>window.location.href='brand.aspx';</script>");
                Response.End();
            }
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown holds pages 1..PageCount in order, so its zero-based SelectedIndex
            // equals the target PageIndex.
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind("");
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Cells[0].Width = 5;
                CheckBox chk = new CheckBox();
                // Only rows whose template holds CheckBox1 are styled, which here are the header
                // and data rows.
                chk = (CheckBox)e.Row.FindControl("CheckBox1");
                if (chk != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        e.Row.Cells[1].Width = 180;
                        // Cell 3 holds the visibility flag as "True"/"False" and cell 4 the brand
                        // id, which goes into the toggle link's query string.
                        if (e.Row.Cells[3].Text == "True")
                        {
                            e.Row.Cells[3].Text = "<a href=brand.aspx?action=yes&amp;pinpaiid=" + e.Row.Cells[4].Text + "><img src='../images/yes.gif' border='0' /></a>";
                        }
                        else
                        {
                            e.Row.Cells[3].Text = "<a href=brand.aspx?action=no&amp;pinpaiid=" + e.Row.Cells[4].Text + "><img src='../images/no.gif' border='0' /></a>";
                        }
                        // On mouse-out the row returns to its own inline background colour, which
                        // is captured when the row is bound.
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
                    // The id column is hidden only after its text has been read into the links
                    // above.
                    e.Row.Cells[4].Visible = false;
                }
            }
        }

        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            String Sqlsorts = "";
            Sqlsorts = "select * from DB_Pinpai where languages=" + info.languages("");
            GridViewBind(Sqlsorts);
        }

        private void GridViewBind(String Sqlsort)
        {
            // Lists every brand for the current language; GridView paging slices this full result.
            String Sqls = "select * from DB_Pinpai where languages=" + info.languages("");
            DataTable dbc = new DataTable();
            dbc = SQLAccess.GreatDs(Sqls).Tables[0];


            GridView1.DataSource = dbc.DefaultView;

            GridView1.DataBind();

            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1) + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount + "页";
            // Counts all rows in the result, not just those on the current page.
            LblRecordCount.Text = "总计 " + Convert.ToString(dbc.Rows.Count) + "个记录";
            // With no rows the whole pager disappears; with one page only the navigation buttons
            // are hidden and the labels stay.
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
            // Example with PageIndex 2 of 5 pages: Prev gets "2" and Next gets "4", which
            // PagerButtonClick turns into PageIndex 1 and 3; on the first page Prev gets "1",
            // which keeps PageIndex 0.
            btnPrev.CommandName = ((GridView1.PageIndex == 0) ? "1" : GridView1.PageIndex.ToString());
            btnNext.CommandName = ((GridView1.PageCount == 1) ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString());
            btnLast.CommandName = GridView1.PageCount.ToString();

            // Rebuilt on every bind so it matches the current PageCount and shows the current
            // page.
            ddlCurrentPage.Items.Clear();
            for (int i = 1; i <= GridView1.PageCount; i++)
                ddlCurrentPage.Items.Add(i.ToString());

            ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // GridView1.Rows holds only the current page, so a bulk delete affects only the
            // checked rows that are shown.
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cbItem = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");


                if (cbItem.Checked)
                {
                    // DataKeys[i] supplies the brand id for row i.
                    SQLAccess.DoSql("DELETE FROM DB_pinpai where pinpaiid=" + GridView1.DataKeys[i].Value + "");
                    SQLAccess.DoSql("delete from DB_Propei where proids=" + GridView1.DataKeys[i].Value);
                }
            }
            Response.Write("<script language=javascript>window.location.href='brand.aspx';</script>");
            Response.End();
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cbItem = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                TextBox orderItem = (TextBox)GridView1.Rows[i].FindControl("TextBox1");

                int pinpaiorder;
                // A checked row whose order text does not parse as an integer after re.replace is
                // skipped without a message.
                if (cbItem.Checked && int.TryParse(re.replace(orderItem.Text), out pinpaiorder))
                {
                    SQLAccess.DoSql("update DB_pinpai set pinpaiorder=" + pinpaiorder + "  where pinpaiid=" + GridView1.DataKeys[i].Value + "");
                }
            }
            Response.Write("<script language=javascript>alert('更新成功!');window.location.href='brand.aspx';</script>");
            Response.End();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The client-side CheckSelect result decides whether the postback happens at all.
            ImageButton1.Attributes["onclick"] = "return CheckSelect(true,'del');";
            ImageButton2.Attributes["onclick"] = "return CheckSelect(true,'update');";
            //用户权限验证
            ValidateLoginRule(Gift.Model.ENUM.ERule.商品品牌管理);
            // Bind runs after GridViewBind so that, when an action is present, its redirect
            // replaces the page that was just bound.
            if (!IsPostBack)
            {
                GridViewBind("");
                Bind();
            }
        }

        protected void PagerButtonClick(object sender, EventArgs e)
        {
            // CommandName is 1-based, so "1" maps to PageIndex 0.
            GridView1.PageIndex = System.Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            GridViewBind("");
        }
    }
}
