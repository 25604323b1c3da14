/*
 * Lists members whose flag is not 2, filtered by login name, phone and card code, in a GridView
 * with custom pager controls. Members are soft-deleted by setting flag to 2, either one at a time
 * through the query string or several through checked rows. GridViewBind builds the query from the
 * three search boxes, binds the grid, and recomputes the pager labels, the page numbers held by
 * the pager buttons and the page dropdown. The paging handlers set PageIndex and then rebind.
 * RowDataBound fills each data row's column 7 with the member's card codes, using the hidden
 * column 5 as the member id.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Gift.DAL;

namespace WebSite.admin.member
{
    public class member : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlInputText memberlogin;
        protected HtmlInputText cardCode;
        protected HtmlInputText telPhone;
        protected ImageButton ImageButton1;
        protected GridView GridView1;
        protected ImageButton ImageButton2;
        private readonly MemberAccount theMemberAccount = new MemberAccount();
        protected Label LblRecordCount;
        protected Label LblCurrentIndex;
        protected Label LblPageCount;
        protected LinkButton btnFirst;
        protected LinkButton btnPrev;
        protected LinkButton btnNext;
        protected LinkButton btnLast;
        protected DropDownList ddlCurrentPage;

        /// <summary>
        /// When both mid and action are present, the member is soft-deleted if action is "del" and
        /// mid parses. The page then always redirects to member.aspx and ends, which drops the
        /// query values.
        /// </summary>
        private void Bind()
        {
            string sql = "select * from DB_Memberank";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (Request.QueryString["mid"] != null && Request.QueryString["action"] != null)
            {
                if (Request.QueryString["action"].ToString() == "del")
                {
                    int mid;
                    if (int.TryParse(Request.QueryString["mid"].ToString(), out mid))
                    {
                        SQLAccess.DoSql("update DB_Member set flag=2 where memberid=" + mid);
                    }
                }
                Response.Write("<script language='javascript'>window.location.href='member.aspx';</script>");
                Response.End();
            }
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown lists pages 1..PageCount in order, so its zero-based index equals the
            // grid page index.
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind("");
        }

        /// <summary>
        /// Only header and data rows containing CheckBox1 are changed.
        /// </summary>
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
                        StringBuilder sb = new StringBuilder();
                        // Column 5 must hold the member id as text; int.Parse throws otherwise.
                        DataSet ds = theMemberAccount.GetListByMemberId(int.Parse(e.Row.Cells[ 5 ].Text.ToString()));
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            int i = 0;
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Each code is followed by "|", with a newline after every fifth,
                                // so seven codes give "a|b|c|d|e|\nf|g|".
                                sb.Append(dr["cardcode"].ToString() + "|");
                                i++;

                                if (i % 5 == 0) {
                                    sb.Append("\n");
                                }
                            }
                        }

                        e.Row.Cells[7].Text = sb.ToString();
                        e.Row.Cells[1].Width = 180;
                        // On mouse-out the row restores its own inline background colour, which is
                        // empty if none was set.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else
                    {
                        if (e.Row.RowType == DataControlRowType.Header)
                        {
                            // The header checkbox calls the client SelectAll function to toggle
                            // every row.
                            chk.Attributes.Add("onclick", "SelectAll(this.checked)");
                        }
                    }

                    // The id column is hidden only after it has been read, for header and data
                    // rows alike.
                    e.Row.Cells[5].Visible = false;
                }
            }
        }

        private void GridViewBind(string Sqlsort)
        {
            // "1=1" lets each filter simply append an "and" clause, and a NULL flag counts as 0,
            // so it is listed.
            string sql = "select * from DB_Member where 1=1 and isnull(flag,0)!=2 ";
            if (memberlogin.Value.Trim() != "")
            {
                // Doubling single quotes keeps a quote typed by the user inside the LIKE literal.
                sql = sql + " and memberlogin like '%" + memberlogin.Value.Trim().Replace("'", "''") + "%' ";
            }

            if (telPhone.Value.Trim() != "") {
                sql = sql + " and tel1 like '%" + telPhone.Value.Trim().Replace("'", "''") + "%'";
            }

            if (cardCode.Value.Trim() != "")
            {
                // Matches members that own any account whose card code contains the text.
                sql = sql + " and memberid in (select memberid from tbMemberAccount MA join DB_Card C on MA.Cardid = C.CardID and C.CardCode like '%" + cardCode.Value.Trim().Replace("'", "''") + "%')";
            }

            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();

            // Labels are 1-based, while PageIndex is 0-based.
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1) + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount + "页";
            LblRecordCount.Text = "总计 " + dt.Rows.Count + "个记录";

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
            else {

                if (GridView1.PageCount == 1)
                {
                    btnFirst.Visible = false;
                    btnPrev.Visible = false;
                    btnNext.Visible = false;
                    btnLast.Visible = false;
                }
            }

            // CommandName holds a 1-based target page that PagerButtonClick turns back into an
            // index. On page 3 of 5 (index 2): prev "2", next "4", last "5"; on page 1, prev stays
            // "1".
            btnFirst.CommandName = "1";
            btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : GridView1.PageIndex.ToString();
            btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = GridView1.PageCount.ToString();

            // Rebuilt on each bind so the items match the current PageCount, with the current page
            // selected.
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

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Soft-deletes every checked row by its data key, then redirects and ends the request.
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox chk = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (chk.Checked == true)
                {
                    SQLAccess.DoSql("update DB_Member set flag=2  where memberid=" + GridView1.DataKeys[i].Value + "");
                }
            }
            Response.Write("<script language=javascript>window.location.href='member.aspx';</script>");
            Response.End();
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            // Rebinds with the current search box values.
            GridViewBind("");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The client CheckSelect call runs before postback, and a false return cancels it.
            ImageButton2.Attributes["onclick"] = "return CheckSelect(true,'del');";
            ValidateLoginRule(Gift.Model.ENUM.ERule.Customer_Select);
            if (!IsPostBack)
            {
                // The grid is bound before Bind, which may then redirect for a delete request.
                GridViewBind("");
                Bind();
            }
        }

        protected void PagerButtonClick(object sender, EventArgs e)
        {
            // Example: CommandName "4" sets PageIndex 3.
            GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            GridViewBind("");
        }        
    }
}
