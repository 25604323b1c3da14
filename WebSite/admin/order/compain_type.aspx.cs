/*
 * Admin page that lists tbCompain rows, deletes one on request and saves posted name edits plus
 * new names. Page_Load checks the login rule and binds the list on first load. The click handler
 * first updates the existing rows, then inserts each new name from the comma-separated "text"
 * field, then redirects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Gift.Model.ENUM;

namespace WebSite.admin.order
{
    public class compain_type : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Panel Panel5;
        protected DataList DataList1;
        protected ImageButton ImageButton1;

        private void AddPicture(string str)
        {
            // Single quotes are doubled to stay inside the SQL literal, so a'b is sent as 'a''b'.
            string sql = "insert into tbCompain(CompainName) values('" + str.ToString().Replace("'", "''") + "')";
            SQLAccess.DoSql(sql);
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            string str = Request.Form["text"]; 
            // Split keeps empty pieces: "a,,b" gives a, empty, b, and the loop skips the empty
            // one. upcontent runs first, so it sees only rows that existed before this submit.
            string[] img = str.Split(',');
            upcontent();
            for (int i = 0; i < img.Length; i++)
            {
                if (img[i].ToString() != "")
                {
                    AddPicture(img[i]);
                }
            }
            Response.Write("<script language='javascript'>alert('更新成功');window.location.href='compain_type.aspx';</script>");
            Response.End();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            ValidateLoginRule(ERule.类型管理);
            if (!IsPostBack)
            {
              upbind();
            }
        }
        private void upbind()
        {
            string lbsql = "select * from tbCompain";
            DataSet ds_bi = SQLAccess.GreatDs(lbsql);
            DataList1.DataSource = ds_bi;
            DataList1.DataBind();
            // A delete runs only when action is "del" and mid parses as an int. Any request with
            // both parameters redirects to the bare page, which rebinds the list.
            if (Request.QueryString["mid"] != null && Request.QueryString["action"] != null)
            {
                    if (Request.QueryString["action"].ToString() == "del")
                    {
                        int mid;
                        if (int.TryParse(Request.QueryString["mid"], out mid))
                        {
                            SQLAccess.DoSql("delete from tbCompain where CompainId=" + mid);
                        }
                    }
                    Response.Write("<script language='javascript'>window.location.href='compain_type.aspx';</script>");
                    Response.End();
            }
        }


        private void upcontent()
        {
            string sql = "select * from tbCompain order by CompainId asc";
            DataTable table = new DataTable();
            table = SQLAccess.GreatDs(sql).Tables[0];
            if (table.Rows.Count > 0)
            {
                foreach (DataRow dr in table.Rows)
                {
                    // Each row reads the form field named content_ plus its id, e.g. content_3 for
                    // id 3. A missing field sets the name to an empty string.
                    SQLAccess.DoSql("update tbCompain set [CompainName]='" + (Request.Form["content_" + dr["CompainId"].ToString()] ?? "").Replace("'", "''") + "' where CompainId=" + dr["CompainId"].ToString());
                }
            }
        }
    }
}
