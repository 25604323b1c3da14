/*
 * Adds a member rank, or edits one, depending on whether the rankid query value is present. Bind
 * fills the form from the stored rank, or with defaults, on the first load only, so posted values
 * are not overwritten. On save, an edit updates the row in place. A new rank takes its id from
 * re.maxid and also gets one DB_Memberprice row per product, priced at that product's proprice1.
 * Both paths end by redirecting to member_rank.aspx.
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
    public partial class member_rank_add : BaseAdmin
    {
        private void Bind()
        {
            if (Request.QueryString["rankid"] != null)
            {
                int rankid;
                // A non-numeric rankid leaves the value at 0, so the lookup runs for rankid 0.
                int.TryParse(Request.QueryString["rankid"], out rankid);
                String Sql = "select * from DB_memberank where rankid=" + rankid;
                DataTable dbn = new DataTable();
                dbn = SQLAccess.GreatDs(Sql).Tables[0];
                rank.Value = dbn.Rows[0]["rank"].ToString();
                score1.Value = dbn.Rows[0]["score1"].ToString();
                score2.Value = dbn.Rows[0]["score2"].ToString();
                score3.Value = dbn.Rows[0]["score3"].ToString();
                isshow.Checked = (bool)dbn.Rows[0]["isshow"];
                ismember.Checked = (bool)dbn.Rows[0]["ismember"];
            }
            else
            {
                // New ranks start with score1 and score2 at 0 and score3 at 100.
                score1.Value = "0";
                score2.Value = "0";
                score3.Value = "100";
            }
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            String Maxid = "0";
            // Computed on every save but only used by the insert branch.
            Maxid = re.maxid("", "Db_Memberank", "rankid");
            if (Request.QueryString["rankid"] != null)
            {
                int rankid;
                int.TryParse(Request.QueryString["rankid"], out rankid);
                SQLAccess.DoSql("update DB_memberank set rank='" + re.replace(rank.Value) + "',score1=" + re.replace(score1.Value) + ",score2=" + re.replace(score2.Value) + ",isshow=" + (isshow.Checked ? "1" : "0") + ",ismember=" + (ismember.Checked ? "1" : "0") + ",score3=" + re.replace(score3.Value) + " where rankid=" + rankid + "");
            }
            else
            {
                SQLAccess.DoSql("insert into DB_memberank (rankid,rank,score1,score2,isshow,ismember,score3) values (" + Maxid.ToString() + ",'" + re.replace(rank.Value) + "'," + re.replace(score1.Value) + "," + re.replace(score2.Value) + "," + (isshow.Checked ? "1" : "0") + "," + (ismember.Checked ? "1" : "0") + "," + re.replace(score3.Value) + ")");
                String Sqlp = "select proid,proprice1 from DB_Shoppro";
                DataTable dbn = SQLAccess.GreatDs(Sqlp).Tables[0];
                if (dbn.Rows.Count > 0)
                {
                    // Seeds the rank's prices from the base price: with three products, three rows
                    // are added, each carrying the new rank id and that product's proprice1.
                    foreach (DataRow dr in dbn.Rows)
                    {
                        SQLAccess.DoSql("insert into DB_Memberprice (rankid,productid,price) values (" + Maxid.ToString() + ",'" + dr["proid"].ToString() + "'," + dr["proprice1"].ToString() + ")");
                    }
                }
            }
            Response.Write("<script language='javascript'>window.location.href='member_rank.aspx';</script>");
            Response.End();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind();
            }
        }
    }
}
