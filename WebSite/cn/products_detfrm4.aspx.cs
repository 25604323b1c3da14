/*
 * Shows a product's comments and stores new ones. On a first request with a pid, Bind reads
 * DB_Comment newest first and looks up each author in DB_Member. It builds one HTML table per
 * comment into pinmsg, with stars for the score and any reply. Button1_Click inserts a comment
 * using the session member id, or 0, and then reloads the page. Its alert text depends on whether
 * info.info1 returns "1" for shopisfig.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CuteEditor;

namespace WebSite.cn
{
    public partial class products_detfrm4 : System.Web.UI.Page
    {
        /// <summary>
        /// member is reset to the visitor label for each comment. members shows the session
        /// username when one is set.
        /// </summary>
        public string member = "游客";
        public string members = "游客";
        public string pinmsg = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && Request.QueryString["pid"] != null)
            {
                Bind();
            }
        }
        private void Bind()
        {
            DataTable dt1 = new DataTable();
            dt1 = SQLAccess.GreatDs("select *  from DB_Comment  where proid=" + re.replace(Request.QueryString["pid"]) + "  order by updatetime desc").Tables[0];
            if (dt1.Rows.Count > 0)
            {
                foreach (DataRow dr in dt1.Rows)
                {
                    pinmsg += "<table width='100%' border='0' cellspacing='0' cellpadding='10'>";
                    pinmsg += "<tr>";
                    DataTable dt2 = new DataTable();
                    // Members with flag 2 are skipped, so their comments show the visitor label.
                    dt2 = SQLAccess.GreatDs("select * from DB_Member where memberid=" + dr["memberid"].ToString() + " and isnull(flag,0)!=2 ").Tables[0];
                    member = "游客";
                    if (dt2.Rows.Count > 0)
                    {
                        member = dt2.Rows[0]["memberlogin"].ToString();
                    }
                    pinmsg = pinmsg + "<td><span  class='y'><b>" + dr["title"].ToString() + "</b> " + dr["updatetime"].ToString() + "</span>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + member + "为此商品评分：";

                    // Filled stars equal the score and empty stars fill up to five. For example,
                    // score 3 gives three star.gif and two star1.gif, and a score above 5 gives no
                    // empty stars.
                    for (int x = 1; x <= Convert.ToInt32(dr["score"]); x++)
                    {
                        pinmsg += "<img src='images/star.gif' />";
                    }
                    for (int j = 0; j < 5 - Convert.ToInt32(dr["score"]);j++ )
                    {
                        pinmsg += "<img src='images/star1.gif' />";
                    }
                    pinmsg = pinmsg + " <br/>" + dr["content"].ToString() + "</td>";
                    pinmsg += "</tr>";

                    pinmsg += "<tr>";
                    pinmsg += "<td></td>";
                    pinmsg += "</tr>";
                    pinmsg += "<tr>";
                    // An empty reply shows the "not yet replied" text instead of a reply and time.
                    if (dr["replay"].ToString() == "")
                    {
                        pinmsg += "<td><b>回复：</b> 暂未回复</td>";
                    }
                    else
                    {
                        pinmsg = pinmsg + "<td><b>回复：</b> " + dr["replay"].ToString() + " &nbsp;" + dr["replaytime"].ToString() + "</td>";
                    }
                    pinmsg += "</tr>";
                    pinmsg += "</table>";
                }
            }

            if (Session["username"] != null)
            {
                members = Session["username"].ToString();
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string memberid;
            if (Session["memberid"] == null)
            {
                memberid = "0";
            }
            else
            {
                memberid = Session["memberid"].ToString();
            }
            int score;
            // If score is missing or not a number, TryParse leaves it at 0.
            int.TryParse(Request.Form["score"], out score);
            // types and languages are always stored as 1. updatetime is the server clock formatted
            // in the current culture.
            SQLAccess.DoSql("insert into DB_Comment (memberid,types,proid,ipadd,updatetime,content,title,score,languages) values (" + memberid + ",1," + re.replace(Request.QueryString["pid"]) + ",'" + HttpContext.Current.Request.UserHostAddress + "','" + System.DateTime.Now + "','" + re.replace(Request.Form["content"]) + "','" + re.replace(Request.Form["title"]) + "'," + score + ",1)");//提交数据至评论表里

          
            // When the setting is "1", the alert says the comment awaits administrator approval.
            // Both branches reload this page with the same pid.
            if (info.info1("", "shopisfig").ToString() == "1")
            {
                Response.Write("<script language='javascript'>alert('评论提交成功,要经过管理员审核才能显示！');window.location.href='products_detfrm4.aspx?pid=" + re.replace(Request.QueryString["pid"]) + "';</script>");
                Response.End();
            }
            else
            {
                Response.Write("<script language='javascript'>alert('评论提交成功！');window.location.href='products_detfrm4.aspx?pid=" + re.replace(Request.QueryString["pid"]) + "';</script>");
                Response.End();
            }


        }

    }
}
