/*
 * Adds or edits one DB_Vote survey, depending on whether a vid query value is present. Page_Load
 * sends a session without Adminlogin to the login page, attaches the CheckFrm check to the save
 * button, and loads the existing survey on the first request in edit mode. ImageButton1_Click
 * updates the record when vid is present and inserts a new one otherwise. In both cases the text
 * fields go through re.replace, the checkbox is stored as 1 or 0, and the browser is sent to
 * vote.aspx with an alert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data;

namespace WebSite.admin.title
{
    public partial class vote_add : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
           
            ImageButton1.Attributes["onclick"] = "return CheckFrm()";
            // Loading only on the first request keeps the user's edits when the page posts back.
            if (!IsPostBack && Request.QueryString["vid"] != null)
            {
                
                upbind();    
            }
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // The form posts back to its own URL with the query string, so vid is still present
            // here in edit mode.
            if (Request.QueryString["vid"] != null)
            {
                SQLAccess.DoSql("update DB_Vote set vote='" + re.replace(this.vote.Value) + "',time1='" + re.replace(time1.Value) + "',time2='" + re.replace(time2.Value) + "',isselect=" + (this.isselect.Checked == true ? 1 : 0) + " where voteid=" + Convert.ToInt64(Request.QueryString["vid"]) + "");
                Response.Write("<script language='javascript'>alert('在线调查修改成功！');window.location.href='vote.aspx';</script>");
                Response.End();
            }
            
            else
            {
                SQLAccess.DoSql("insert into DB_Vote (vote,time1,time2,isselect) values ('" + re.replace(this.vote.Value) + "','" + re.replace(time1.Value) + "','" + re.replace(time2.Value) + "'," + (this.isselect.Checked == true ? 1 : 0) + ")");
                Response.Write("<script language='javascript'>alert('在线调查添加成功！');window.location.href='vote.aspx';</script>");
                Response.End();
            }
        }
        private void upbind()
        {
            string sql = "select * from DB_Vote where voteid=" + Convert.ToInt64(Request.QueryString["vid"]);
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            // If no row matches, the fields stay blank, and a later save runs an update that
            // matches no row.
            if (dt.Rows.Count > 0)
            {
                this.vote.Value = dt.Rows[0]["vote"].ToString();
                time1.Value = dt.Rows[0]["time1"].ToString();
                time2.Value = dt.Rows[0]["time2"].ToString();
                // The direct cast needs a non-null bit value; DBNull would throw
                // InvalidCastException.
                isselect.Checked = (bool)dt.Rows[0]["isselect"];

            }
        }
    }
}
