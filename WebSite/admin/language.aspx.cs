/*
 * Admin page that lists the rows of DB_Language twice: once with a checkbox for each row's visible
 * flag and once with a radio button for its istrue flag. Clicking the image button writes both
 * sets of states back to the table. Page_Load sends visitors without an Adminlogin session to
 * login.aspx and binds only on first load, so posted-back control states reach the click handler.
 * SetFalseone unchecks the other radio buttons so only one stays selected.
 */
using System;
using System.Data;
using System.Configuration;
namespace WebSite.admin
{
    public class language : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DataList DataList1;
        protected System.Web.UI.WebControls.DataList DataList2;

        public static readonly string DBDriver = System.Configuration.ConfigurationManager.AppSettings.Get("DBDriver").ToString();

        public static readonly string DBName = System.Configuration.ConfigurationManager.AppSettings.Get("DBName").ToString();

        /// <summary>
        /// Static, so it is built once when the type first loads: the driver prefix, then the
        /// App_Data folder mapped from that request's application path, then DBName.
        /// </summary>
        private static string DBConnectionString = DBDriver + System.Web.HttpContext.Current.Server.MapPath(System.Web.HttpContext.Current.Request.ApplicationPath + "/App_Data/") + DBName;

        private void Bind()
        {
            string strsql = "select * from DB_Language";
            // Each list gets its own DataSet from the same query.
            DataSet ds = SQLAccess.GreatDs(strsql);
            DataList1.DataSource = ds;
            DataList1.DataBind();
            string strsql1 = "select * from DB_Language";
            DataSet ds1 = SQLAccess.GreatDs(strsql1);
            DataList2.DataSource = ds1;
            DataList2.DataBind();
        }

        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string message = "";
            foreach (System.Web.UI.Control ctr in DataList1.Controls)
            {
                System.Web.UI.WebControls.CheckBox cb = (System.Web.UI.WebControls.CheckBox)ctr.FindControl("CheckBox1");
                message = message + cb.Text + "<br>";
                // The checkbox Text is used as the languages key in the update, so it must match
                // that column exactly.
                SQLAccess.DoSql("update DB_Language set visible=" + (cb.Checked ? "1" : "0") + " where languages='" + cb.Text + "'");
            }
            string message1 = "";
            foreach (System.Web.UI.Control ctr in DataList2.Controls)
            {
                System.Web.UI.WebControls.RadioButton cb = (System.Web.UI.WebControls.RadioButton)ctr.FindControl("rbttruck");
                message1 = message1 + cb.Text + "<br>";
                // GroupName carries the row's languageid.
                string strsql = "update DB_Language set istrue=" + (cb.Checked ? "1" : "0") + " where languageid=" + cb.GroupName + "";
                Response.Write("");
                SQLAccess.DoSql(strsql);
            }
            // Runs after both loops finish; it alerts, then reloads the page, and Response.End
            // stops any further output.
            Response.Write("<script language=javascript>alert('修改成功,请刷新前台首页！');window.location.href='language.aspx';</script>");
            Response.End();
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                // window.top redirects the whole browser window even when this page sits in a
                // frame.
                Response.Write("<script language=javascript>window.top.location.href='login.aspx';</script>");
                Response.End();
            }
            else
            {
                if (!IsPostBack)
                {
                    Bind();
                }
            }
        }
        public void SetFalseone(object sender, System.EventArgs e)
        {
            System.Web.UI.WebControls.RadioButton rdb = (System.Web.UI.WebControls.RadioButton)sender;
            // The cast requires the radio button to be a direct child of its DataListItem.
            System.Web.UI.WebControls.DataListItem item = (System.Web.UI.WebControls.DataListItem)rdb.Parent;
            for (int i = 0; i < DataList2.Items.Count; i++)
            {
                // For example, with three items and item 1 clicked, items 0 and 2 are unchecked.
                if (i != item.ItemIndex)
                {
                    System.Web.UI.WebControls.RadioButton ck = (System.Web.UI.WebControls.RadioButton)DataList2.Items[i].FindControl("rbttruck");
                    ck.Checked = false;
                }
            }
        }
    }
}
