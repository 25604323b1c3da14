/*
 * Lists the member ranks from DB_memberank in a grid and changes them through query-string links
 * and a bulk-delete button. Bind fills the grid, then, if both rankid and action are present, runs
 * the matching update or delete and sends the browser back to the bare page, ending the response.
 * GridView1_RowDataBound turns the two boolean cells into toggle links that carry the action codes
 * Bind reads, and it hides the rank id column. ImageButton1_Click deletes the rank and price rows
 * for every checked row, then redirects the same way.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data;

namespace WebSite.admin.member
{
    public partial class member_rank : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // CheckSelect runs in the browser before the postback; if it returns false, the click
            // is cancelled.
            ImageButton1.Attributes["onclick"] = "return CheckSelect(true,'del');";
            // Binding only on the first request lets postbacks keep the grid from view state, so
            // ImageButton1_Click still sees the checkbox states.
            if (!IsPostBack)
            {
                Bind();
            }

        }
        private void Bind()
        {
            string sql = "select * from DB_memberank";
            GridView1.DataSource = SQLAccess.GreatDs(sql);
            GridView1.DataBind();
            // Each action code flips one column: "yes" and "no" set ismember to 0 and 1, and
            // "yess" and "noo" do the same for isshow. For example, a row whose ismember is True
            // links to action=yes, which sets it to 0. If rankid is not numeric, Convert.ToInt64
            // throws.
            if (Request.QueryString["rankid"] != null && Request.QueryString["action"] != null)
            {
                if (Request.QueryString["action"].ToString() == "yess")
                {
                    SQLAccess.DoSql("update DB_memberank set isshow=0 where rankid=" + Convert.ToInt64(Request.QueryString["rankid"]));
                }
                if (Request.QueryString["action"].ToString() == "noo")
                {
                    SQLAccess.DoSql("update DB_memberank set isshow=1 where rankid=" + Convert.ToInt64(Request.QueryString["rankid"]));
                }
                if (Request.QueryString["action"].ToString() == "yes")
                {
                    SQLAccess.DoSql("update DB_memberank set ismember=0 where rankid=" + Convert.ToInt64(Request.QueryString["rankid"]));
                }
                if (Request.QueryString["action"].ToString() == "no")
                {
                    SQLAccess.DoSql("update DB_memberank set ismember=1 where rankid=" + Convert.ToInt64(Request.QueryString["rankid"]));
                }
                if (Request.QueryString["action"].ToString() == "del")
                {
                    // Removing a rank also removes its DB_Memberprice rows.
                    SQLAccess.DoSql("delete from DB_memberank where rankid=" + Convert.ToInt64(Request.QueryString["rankid"]));
                    SQLAccess.DoSql("delete from DB_Memberprice where rankid=" + Convert.ToInt64(Request.QueryString["rankid"]));
                }
                // The script redirect drops the query string, so a refresh does not repeat the
                // action. Response.End stops the grid bound above from rendering.
                Response.Write("<script language='javascript'>window.location.href='member_rank.aspx';</script>");
                Response.End();
            }
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            CheckBox ck;
            // Header and data rows both hold CheckBox1. The header's copy becomes the select-all
            // box.
            if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Cells[0].Width = 5;
                ck = new CheckBox();
                ck = (CheckBox)e.Row.FindControl("CheckBox1");
                // A row without CheckBox1 is left unchanged.
                if (ck != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        e.Row.Cells[1].Width = 180;
                        // Cell 5 shows ismember and cell 6 shows isshow, each as "True" or "False"
                        // text. The link in each cell requests the opposite value for the rankid
                        // read from cell 7.
                        if (e.Row.Cells[5].Text == "True")
                        {
                            e.Row.Cells[5].Text = "<a href=member_rank.aspx?action=yes&amp;rankid=" + e.Row.Cells[7].Text + "><img src='../images/yes.gif' border='0' /></a>";

                        }
                        else
                        {
                            e.Row.Cells[5].Text = "<a href=member_rank.aspx?action=no&amp;rankid=" + e.Row.Cells[7].Text + "><img src='../images/no.gif' border='0' /></a>";

                        }
                        if (e.Row.Cells[6].Text == "True")
                        {
                            e.Row.Cells[6].Text = "<a href=member_rank.aspx?action=yess&amp;rankid=" + e.Row.Cells[7].Text + "><img src='../images/yes.gif' border='0' /></a>";

                        }
                        else
                        {
                            e.Row.Cells[6].Text = "<a href=member_rank.aspx?action=noo&amp;rankid=" + e.Row.Cells[7].Text + "><img src='../images/no.gif' border='0' /></a>";
                        }
                        // The mouse-out handler restores the background colour the row style had
                        // at bind time.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    // For rank id 1, the checkbox cell is emptied so that rank cannot be selected
                    // for bulk delete. A header's cell 7 holds its header text, so header rows go
                    // to the else branch.
                    if (e.Row.Cells[7].Text.ToString() == "1")
                    {
                        
                        e.Row.Cells[0].Text = "";
                    }
                    else
                    {
                        if (e.Row.RowType == DataControlRowType.Header)
                        {
                            ck.Attributes.Add("onclick", "SelectAll(this.checked)");
                        }
                        
                    }
                    // Cell 7 is hidden only after the link code above has read its rank id.
                    e.Row.Cells[7].Visible = false;
                }
            }
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // The index i pairs each grid row with GridView1.DataKeys[i], the key used in both
            // deletes.
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox ck;
                ck = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (ck.Checked == true)
                {

                    SQLAccess.DoSql("DELETE FROM DB_memberank where rankid=" + GridView1.DataKeys[i].Value);
                    SQLAccess.DoSql("DELETE FROM DB_Memberprice where rankid=" + GridView1.DataKeys[i].Value);
                }

            }
            // The redirect reloads the page so the grid rebinds without the deleted ranks.
            Response.Write("<script language=javascript>window.location.href='member_rank.aspx';</script>");
            Response.End();
        }
    }
}
