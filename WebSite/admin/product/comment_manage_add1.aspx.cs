/*
 * Admin page that shows one product comment picked by the cid query value and saves an
 * administrator reply to it. Bind fills the labels from DB_Comment1, DB_Member and DB_Shoppro on
 * every request carrying cid, and Button2_Click writes the reply, marks the comment with states=1
 * and a reply time, then reloads the same page.
 */
namespace WebSite.admin.product
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
    using Gift;

	public partial class comment_manage_add1 : BaseAdmin
	{
		
		#region WebControl Fields
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label member;
		protected System.Web.UI.WebControls.Label pro;
		protected System.Web.UI.WebControls.Label updatetime;
		protected System.Web.UI.WebControls.Label content;
		protected System.Web.UI.WebControls.Label ipadd;
		protected System.Web.UI.WebControls.TextBox replays;
		protected System.Web.UI.WebControls.Button Button2;
		#endregion		

		#region 代码
        private void Bind()
        {
            int cid;
            // A non-numeric cid leaves cid at 0, so the query looks up commentid 0 and finds
            // whatever row has that id.
            int.TryParse(Request.QueryString["cid"], out cid);
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs("select * from DB_Comment1 where commentid=" + cid).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // A memberid of 0 marks an anonymous comment and is shown as "anonymous user";
                // when the member row is not found the label keeps its markup text.
                if (dt.Rows[0]["memberid"].ToString() == "0")
                {
                    member.Text = "匿名用户";
                }
                else
                {
                    DataTable dtuser = new DataTable();
                    dtuser = SQLAccess.GreatDs("select * from DB_Member where memberid=" + dt.Rows[0]["memberid"].ToString()).Tables[0];
                    if (dtuser.Rows.Count > 0)
                    {
                        member.Text = dtuser.Rows[0]["memberlogin"].ToString();
                    }
                }
                DataTable dtpro = new DataTable();
                dtpro = SQLAccess.GreatDs("select * from DB_Shoppro where proid=" + dt.Rows[0]["proid"].ToString()).Tables[0];
                if (dtpro.Rows.Count > 0)
                {
                    // Builds a link to products_details.aspx carrying categoryid, typeid and pid,
                    // opening in a new window with the product name as its text.
                    pro.Text = "<a href=" + fun.geturl1("") + "products_details.aspx?categoryid=" + re.webinfo2("", dtpro.Rows[0]["typeid"].ToString(), info.languages("")) + "&typeid=" + dtpro.Rows[0]["typeid"].ToString() + "&pid=" + dtpro.Rows[0]["proid"].ToString() + " target='_blank'>" + dtpro.Rows[0]["proname"].ToString() + "</a>";
                }
                updatetime.Text = dt.Rows[0]["updatetime"].ToString();
                content.Text = dt.Rows[0]["content"].ToString();
                ipadd.Text = dt.Rows[0]["ipadd"].ToString();
                replays.Text = dt.Rows[0]["replay"].ToString();

            }
        }
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.QueryString["cid"]!=null)
			{
				Bind();
			}
    }

        protected void Button2_Click(object sender, System.EventArgs e)
        {
            int cid;
            int.TryParse(Request.QueryString["cid"], out cid);
            // Reads the posted replays field rather than replays.Text: Page_Load calls Bind on
            // postbacks too, which overwrites the TextBox with the stored reply before this
            // handler runs.
            SQLAccess.DoSql("update DB_Comment1 set replay='"+re.replace(Request.Form["replays"])+"',states=1,replaytime='"+DateTime.Now+"' where commentid="+cid+"");
            Response.Write("<script language='javascript'>window.location.href='comment_manage_add1.aspx?cid=" + cid + "';</script>");
            Response.End();
        }
		#endregion
	}
}
