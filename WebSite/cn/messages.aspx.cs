/*
 * A message board page. On first load it fills the message-type dropdown from DB_Msgtype, then
 * builds the message list into the public msg string as HTML table rows. When Session["memberid"]
 * is set, the list holds only that member's messages, and each row gets a delete link back to this
 * page with action=del. Page_Load runs that delete before binding. Button1_Click inserts a new
 * message, then sends a script that alerts and reloads the page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace WebSite.cn
{
    public partial class messages : System.Web.UI.Page
    {
        /// <summary>
        /// Collects the rows Bind builds; each message adds two rows, one for its content and one
        /// for its reply.
        /// </summary>
        public string msg = "";
        private void Bind()
        {
            ddlMsgType.Items.Clear();
            string sql = "select * from DB_Msgtype";
            DataTable dts = SQLAccess.GreatDs(sql).Tables[0];
            if (dts.Rows.Count > 0)
            {
                foreach (DataRow dtr in dts.Rows)
                {
                    ddlMsgType.Items.Add(new ListItem(dtr["msgtype"].ToString(), dtr["msgtypeid"].ToString()));
                }
                // Makes the first type the default; with no type rows the dropdown stays empty.
                ddlMsgType.Items[0].Selected = true;
            }
            if (Session["memberid"] != null)
            {
                sql = "select * from DB_Msg where memberid=" + Session["memberid"] + " order by updatetime desc";
            }
            else
            {
                sql = "select * from DB_Msg order by updatetime desc";
            }
            DataTable dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    msg += "<tr>";
                    msg += "<td width='91%' height='28' align='left' bgcolor='#FFF8E8'>";
                    if (Session["memberid"] != null)
                    {
                        msg = msg + "<span class='del'><a href='messages.aspx?action=del&msgid=" + dr["msgid"].ToString() + "'><img src='images/msg_delete.gif' />删除</a></span>";
                    }
                    // Looks up each message's type name with one query per row; when no type row
                    // matches, the bold label is left out.
                    DataTable d = SQLAccess.GreatDs("select msgtype from DB_Msgtype where msgtypeid=" + dr["msgtypeid"].ToString()).Tables[0];
                    if (d.Rows.Count > 0)
                    {
                        msg = msg + "<span class='yell'><b>" + d.Rows[0][0].ToString() + ":</b>";
                    }
                    msg = msg + "</span>" + dr["title"].ToString() + "&nbsp; " + dr["updatetime"].ToString() + "<div>" + dr["content"].ToString() + "</div></td>";
                    msg += "</tr>";
                    msg += "<tr>";
                    // ToString on a DBNull reply yields an empty string, so unanswered messages
                    // show an empty reply cell.
                    msg = msg + "<td height='28' align='left'><strong>回复</strong>：" + dr["replay"].ToString() + "</td>";
                    msg += "</tr>";
                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Submissions without a session member are stored under memberid 0.
            string user = "0";
            if (Session["memberid"] != null)
            {
                user = Session["memberid"].ToString();
            }
            // DateTime.Now is turned into text using the server's current culture format.
            SQLAccess.DoSql("insert into DB_Msg (msgtypeid,memberid,title,content,updatetime) values (" + ddlMsgType.SelectedItem.Value + "," + user + ",'" + re.replace(Request.Form["title"]) + "','" + re.replace(Request.Form["content"]) + "','" + DateTime.Now + "')");
            // Reloading through a script-driven GET keeps a browser refresh from posting the form
            // again; Response.End stops the rest of the page output.
            Response.Write("<script language='javascript'>alert('提交成功!');window.location.href='messages.aspx';</script>");
            Response.End();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The delete's WHERE clause also matches memberid, so it only removes rows owned
                // by the session member.
                if (Request.QueryString["action"] == "del" && Session["memberid"] != null)
                {
                    int msgid;
                    // A non-numeric msgid skips the delete but still redirects.
                    if (int.TryParse(Request.QueryString["msgid"], out msgid))
                    {
                        SQLAccess.DoSql("delete from DB_Msg where msgid=" + msgid + " and memberid=" + Session["memberid"]);
                    }
                    // Response.Redirect ends the response, so Bind below does not run; the new
                    // request has no action parameter.
                    Response.Redirect("messages.aspx");
                }
                Bind();
            }
        }
    }
}
