/*
 * Edits the picture of one DB_Shuxintype row chosen by the sid query value. On first load upbind
 * puts the stored path into pic; Button1 uploads a file and puts the upload result into pic, and
 * ImageButton1 then saves pic.Text to the row, so uploading and saving are two separate postbacks.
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

	public partial class goods_type_add : System.Web.UI.Page
	{
		
		#region WebControl Fields
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Panel Panel5;
		protected System.Web.UI.WebControls.TextBox pic;
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		#endregion		

		#region 代码
        protected void Button1_Click(object sender, System.EventArgs e) 
        {
            upload ab=new upload();
            string ac=ab.Up(file1,"../../uploadfile/");
            // Up returns a string that must convert to an int index into Resup; the entry at that
            // index is written into the response.
            Response.Write(ab.Resup[Convert.ToInt32(ac)]);
            pic.Text=ab.s;
        }

        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            int sid;
            // A missing or invalid sid leaves 0, so the update targets shuxinid 0; quotes in the
            // path are doubled for the SQL literal.
            int.TryParse(Request.QueryString["sid"], out sid);
            SQLAccess.DoSql("update [DB_Shuxintype] set pic='" + pic.Text.Replace("'", "''") + "' where shuxinid=" + sid);
            Response.Write("<script language='javascript'>alert('更新成功');window.location.href='goods_type.aspx';</script>");
            Response.End();
        }
		
		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            if (!IsPostBack && Request.QueryString["sid"] != null)
            {
                upbind();
            }
		}
        /// <summary>
        /// Leaves pic empty when no row matches sid.
        /// </summary>
        void upbind()
        {
            int sid;
            int.TryParse(Request.QueryString["sid"], out sid);
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs("select * from DB_Shuxintype where shuxinid=" + sid).Tables[0]; 
            if (dt.Rows.Count > 0)
            {
                pic.Text = dt.Rows[0]["pic"].ToString();
            }
        }
	}
}
