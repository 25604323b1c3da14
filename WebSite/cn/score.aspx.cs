/*
 * Shows the logged-in member's points history and three point totals. Page_Load sends visitors
 * without a memberid session entry to index.aspx. For members, Bind renders each DB_Score row as a
 * table row in scoremsg and copies score1 to score3 from DB_Member.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{
    public class score : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected head head_1;
        protected leftimg leftimg_1;
        protected category category_1;
        protected leftimgs leftimgs_1;
        protected bottom bottom_1;

        /// <summary>
        /// These totals stay "0" when no DB_Member row matches the session id.
        /// </summary>
        public string score1 = "0";
        public string score2 = "0";
        public string score3 = "0";
        public string scoremsg = "";
        private void Bind()
        {
            // The session memberid is placed directly into the query text.
            DataTable dt = SQLAccess.GreatDs("select * from DB_Score where memberid=" + Session["memberid"]).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    scoremsg += "<tr>";
                    scoremsg += "<td height='28' align='center' bgcolor='#FFFFFF'>" + dr["scorename"].ToString() + "</td>";
                    scoremsg += "<td align='center' bgcolor='#FFFFFF'>";
                    // A scoretype of "0" shows the amount plainly; any other type wraps it in the
                    // text_red span.
                    if (dr["scoretype"].ToString() == "0")
                    {
                        scoremsg += dr["scoreprice"].ToString();
                    }
                    else
                    {
                        scoremsg += "<span class='text_red'>" + dr["scoreprice"].ToString() + "</span>";
                    }
                    scoremsg += "</td>";
                    scoremsg += "<td align='center' bgcolor='#FFFFFF'>" + dr["content"].ToString() + "</td>";
                    scoremsg += "<td align='center' bgcolor='#FFFFFF'>" + dr["updatetime"].ToString() + "</td>";
                    scoremsg += "</tr>";
                }
            }
            // The same table variable is reused for the member's totals once the history rows have
            // been rendered.
            dt = SQLAccess.GreatDs("select score1,score2,score3 from DB_Member where memberid=" + Session["memberid"]).Tables[0];
            if (dt.Rows.Count > 0)
            {
                score1 = dt.Rows[0]["score1"].ToString();
                score2 = dt.Rows[0]["score2"].ToString();
                score3 = dt.Rows[0]["score3"].ToString();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Bind runs only on first load with a member in session; otherwise a script
                // redirect is sent and the response ends.
                if (Session["memberid"] != null)
                {
                    Bind();
                }
                else
                {
                    Response.Write("<script language=javascript>window.location.href='index.aspx';</script>");
                    Response.End();
                }
            }
        }
    }
}
