/*
 * An admin page that lists DB_Msg rows in a paged GridView, filtered by a message-type drop-down
 * and an exact title match, and lets an administrator delete messages one at a time through the
 * query string or in bulk through row checkboxes. Page_Load checks the login rule first. On the
 * first request it binds the grid before Bind adds the database message types to msg_type. Every
 * later paging, sorting or search event rebuilds the filtered query and rebinds through
 * GridViewBind, which also resets the pager labels, the button targets and the page drop-down.
 * Both delete paths end the response with a script redirect back to the bare page.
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
using Gift.Model.ENUM;

namespace WebSite.admin.member
{
    public class member_msg : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected DropDownList msg_type;
        protected HtmlInputText keyname;
        protected ImageButton ImageButton1;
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

        /// <summary>
        /// Fills msg_type with one item per DB_Msgtype row, showing msgtype as the text and storing
        /// msgtypeid as the value, then handles a single-delete request.
        /// </summary>
        private void Bind()
        {
            string sqlstr = "select * from DB_Msgtype";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sqlstr).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow rs in dt.Rows)
                {
                    this.msg_type.Items.Add(new ListItem(rs["msgtype"].ToString(), rs["msgtypeid"].ToString()));
                }
            }
            // The redirect runs whenever both mid and action are present, but a row is deleted
            // only when action is "del" and mid parses as an int.
            if (Request.QueryString["mid"] != null && Request.QueryString["action"] != null)
            {
                int mid;
                if (Request.QueryString["action"].ToString() == "del" && int.TryParse(Request.QueryString["mid"].ToString(), out mid))
                {
                    SQLAccess.DoSql("delete from DB_Msg where msgid=" + mid.ToString());
                }
                // Redirecting to the URL without the query string, then ending the response, skips
                // the rest of the page and keeps a browser refresh from repeating the delete.
                Response.Write("<script language='javascript'>window.location.href='member_msg.aspx';</script>");
                Response.End();
            }
        }

        /// <summary>
        /// Page numbers are added from 1 in order, so the selected index equals the zero-based
        /// PageIndex; choosing "3" sets PageIndex to 2.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind("");
        }

        /// <summary>
        /// Only header and data rows that contain CheckBox1 are changed. Each data row runs one
        /// lookup query for the member and one for the message type.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if ((e.Row.RowType == DataControlRowType.Header) || (e.Row.RowType == DataControlRowType.DataRow))
            {
                CheckBox cb = new CheckBox();
                cb = (CheckBox)e.Row.FindControl("CheckBox1");
                if (cb != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        string sqlstr;
                        // A member id of 0 gets a fixed label. If no DB_Member row matches a
                        // non-zero id, the numeric id stays in the cell.
                        if (e.Row.Cells[1].Text == "0")
                        {
                            e.Row.Cells[1].Text = "匿名用户";
                        }
                        else
                        {
                            sqlstr = "select * from DB_Member where memberid=" + e.Row.Cells[1].Text.ToString();
                            DataTable dt = new DataTable();
                            dt = SQLAccess.GreatDs(sqlstr).Tables[0];
                            if (dt.Rows.Count > 0)
                            {
                                e.Row.Cells[1].Text = dt.Rows[0]["memberlogin"].ToString();
                            }
                        }

                        sqlstr = "select * from DB_Msgtype where msgtypeid=" + e.Row.Cells[4].Text.ToString();
                        DataTable dt1 = new DataTable();
                        dt1 = SQLAccess.GreatDs(sqlstr).Tables[0];
                        if (dt1.Rows.Count > 0)
                        {
                            e.Row.Cells[4].Text = dt1.Rows[0]["msgtype"].ToString();
                        }
                        // Only the text "1" counts as replied; any other value shows the
                        // not-replied label.
                        if (e.Row.Cells[6].Text.ToString() == "1")
                        {
                            e.Row.Cells[6].Text = "已回复";
                        }
                        else
                        {
                            e.Row.Cells[6].Text = "未回复";
                        }
                        // The row's current background colour is captured here so that mouseout
                        // restores it after the hover colour.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else if (e.Row.RowType == DataControlRowType.Header)
                    {
                        cb.Attributes.Add("onclick", "SelectAll(this.checked)");
                    }
                    // Cell 7 is hidden in both header and data rows so the columns stay aligned.
                    e.Row.Cells[7].Visible = false;
                }
            }
        }

        /// <summary>
        /// GridViewBind does not read the string passed to it and builds the same filtered query
        /// itself. The sort expression in e is never applied.
        /// </summary>
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sqlwhere = "";
            sqlwhere = "select * from DB_Msg where 1=1 ";
            if (this.msg_type.SelectedValue.ToString() != "0")
            {
                sqlwhere = sqlwhere + " and msgtypeid=" + this.msg_type.SelectedValue.ToString() + " ";
            }
            if (keyname.Value.ToString() != "")
            {
                sqlwhere = sqlwhere + " and title='" + keyname.Value.ToString().Replace("'", "''") + "' ";
            }
            GridViewBind(sqlwhere);
        }

        /// <summary>
        /// Loads the whole filtered table and lets the GridView page it in memory. A msg_type value
        /// of "0" means all types. The title filter is an exact match, with single quotes doubled.
        /// </summary>
        private void GridViewBind(string Sqlsort)
        {
            string sqlstr = "select * from DB_Msg where 1=1 ";
            if (this.msg_type.SelectedValue.ToString() != "0")
            {
                sqlstr = sqlstr + " and msgtypeid=" + this.msg_type.SelectedValue.ToString() + " ";
            }
            if (keyname.Value.ToString() != "")
            {
                sqlstr = sqlstr + " and title='" + keyname.Value.ToString().Replace("'", "''") + "' ";
            }
            DataTable dt;
            dt = new DataTable();
            dt = SQLAccess.GreatDs(sqlstr).Tables[0];
            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();

            // The labels are one-based, so PageIndex 0 shows as page 1. The record count covers
            // all matching rows, not just the current page.
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
            LblPageCount.Text = "共 " + this.GridView1.PageCount.ToString() + "页";
            LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";

            // With no rows, every pager control and label is hidden. With exactly one page, only
            // the four buttons are hidden.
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
            // Each CommandName holds a one-based target page that PagerButtonClick reads. For
            // example, at PageIndex 2 of 5 pages, Prev gets "2", Next gets "4" and Last gets "5".
            btnFirst.CommandName = "1";
            btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : GridView1.PageIndex.ToString();
            btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = GridView1.PageCount.ToString();

            // The list is cleared and refilled on every bind so that it matches the current
            // PageCount.
            ddlCurrentPage.Items.Clear();
            if (GridView1.PageCount > 0)
            {
                for (int i = 1; i <= GridView1.PageCount; i++)
                {
                    ddlCurrentPage.Items.Add(i.ToString());
                }
                ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
            }
        }

        /// <summary>
        /// Only rows on the page currently shown are checked. For each checked row, the DB_Msg row
        /// whose msgid equals that row's DataKeys value is deleted.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (cb.Checked)
                {
                    SQLAccess.DoSql("DELETE FROM DB_Msg where msgid=" + GridView1.DataKeys[i].Value);
                }
            }
            Response.Write("<script language=javascript>window.location.href='member_msg.aspx';</script>");
            Response.End();
        }

        /// <summary>
        /// Page_Load gives this button a client onclick that returns CheckSelect's result. A false
        /// result stops the postback, so this rebind never runs.
        /// </summary>
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            GridViewBind("");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ImageButton2.Attributes["onclick"] = "return CheckSelect(true,'del');";
            // The login rule is checked on every request, postbacks included, before any data is
            // bound.
            ValidateLoginRule((ERule)MSchema.Admin_member);
            if (!IsPostBack)
            {
                GridViewBind("");
                Bind();
            }
        }

        protected void PagerButtonClick(object sender, EventArgs e)
        {
            // Converts the one-based CommandName to a zero-based PageIndex; for example, "4"
            // becomes 3.
            GridView1.PageIndex = System.Convert.ToInt32((sender as LinkButton).CommandName) - 1;
            GridViewBind("");
        }
    }
}
