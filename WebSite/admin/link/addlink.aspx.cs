/*
 * Lets a logged-in admin add or edit a DB_Link row, with an optional uploaded file recorded in the
 * linkfile field. The "lid" query string switches the page into edit mode: on first load upbind
 * fills the form from that row, and ImageButton1 writes an update instead of an insert. Both save
 * paths end the response with a script that alerts and sends the browser to link.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.link
{
    public partial class addlink : BaseAdmin
    {
        /// <summary>
        /// Both save paths store linkfile.Text in the linkfile column, so this button has to run
        /// before saving for a new upload to be recorded.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            upload b = new upload();
            string id = b.Up(file1, "../../uploadfile/link/");
            // The returned id is converted to an int and used as an index into Resup, so a
            // non-numeric id throws FormatException here.
            Response.Write(b.Resup[Convert.ToInt32(id)]);
            linkfile.Text = b.s;
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Only the presence of lid picks the update path; a non-numeric lid makes TryParse
            // leave 0, so the update targets linkid=0.
            if (Request.QueryString["lid"] != null)
            {
                int lid;
                int.TryParse(Request.QueryString["lid"], out lid);
                // Convert.ToInt32 throws on an empty or non-numeric order box, and updatetime
                // takes DateTime.Now in the server culture's string format.
                SQLAccess.DoSql("update DB_Link set linkname='" + re.replace(txtCn.Text) + "',linkorder=" + Convert.ToInt32(txtOrder.Text) + ",linkfile='" + re.replace(linkfile.Text) + "',linkurl='" + re.replace(linkurl.Text) + "',visible=" + (CheckBox1.Checked ? 1 : 0) + ",updatetime='" + System.DateTime.Now + "' where linkid=" + lid + "");
                Response.Write("<script language='javascript'>alert('友情链接信息修改成功');window.location.href='link.aspx';</script>");
                Response.End();
            }
            else
            {
                SQLAccess.DoSql("insert into DB_Link (linkname,linkorder,visible,linkfile,updatetime,linkurl,languages) values ('" + re.replace(txtCn.Text) + "'," + Convert.ToInt32(txtOrder.Text) + "," + (CheckBox1.Checked ? 1 : 0) + ",'" + re.replace(linkfile.Text) + "','" + System.DateTime.Now + "','" + re.replace(linkurl.Text) + "'," + info.languages("") + ")");
                Response.Write("<script language='javascript'>alert('友情链接信息添加成功');window.location.href='link.aspx';</script>");
                Response.End();
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an admin session the top frame is sent to the login page, and Response.End
            // stops the request before any binding runs.
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            // Binding only on the first GET keeps values posted back from being overwritten.
            if (!IsPostBack && Request.QueryString["lid"] != null)
            {
                upbind();
                Label1.Text = "修改友情链接";
            }
        }
        /// <summary>
        /// If no row has this linkid, Rows[0] throws. Convert.ToBoolean maps a nonzero visible to
        /// true and 0 to false.
        /// </summary>
        private void upbind()
        {
            int lid;
            int.TryParse(Request.QueryString["lid"], out lid);
            string sql = "select top 1 * from DB_Link where linkid=" + lid;
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            txtCn.Text = dt.Rows[0]["linkname"].ToString();
            txtOrder.Text = dt.Rows[0]["linkorder"].ToString();
            linkfile.Text = dt.Rows[0]["linkfile"].ToString();
            linkurl.Text = dt.Rows[0]["linkurl"].ToString();
            CheckBox1.Checked = Convert.ToBoolean(dt.Rows[0]["visible"]);

        }
    }
}
