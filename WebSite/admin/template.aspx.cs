/*
 * Lists the DB_Model rows whose isright is true in a DataList, one "rbttruck" radio button per
 * item, and on save writes each button's checked state into the visible column of the row whose
 * modelid equals that button's GroupName. Page_Load sends visitors without Session["Adminlogin"]
 * to the login page. Otherwise it binds the list only on the first request, so the checked states
 * posted back stay in the controls. SetFalseone unchecks every other item's button so that at most
 * one stays checked.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin
{
    public class template : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DataList DataList1;
        protected ImageButton ImageButton1;

        void Bind()
        {
            string strsql = "select * from DB_Model where isright=true";
            System.Data.DataSet ds = SQLAccess.GreatDs(strsql);
            DataList1.DataSource = ds;
            DataList1.DataBind();
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Each control's "rbttruck" is read through its GroupName; for example, a checked
            // button with GroupName 7 gives "update DB_Model set visible=1 where modelid=7", and
            // an unchecked one sets 0.
            foreach (Control c in DataList1.Controls)
            {
                RadioButton rb = (RadioButton)c.FindControl("rbttruck");
                SQLAccess.DoSql("update DB_Model set visible=" + (rb.Checked ? "1" : "0") + " where modelid=" + rb.GroupName + "");
            }

            Response.Write("<script language=javascript>alert('修改成功,请刷新前台！');window.location.href='template.aspx';</script>");
            // Ending the response stops the rest of the page, so the browser gets only the alert
            // script, which then reloads template.aspx.
            Response.End();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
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
        /// <summary>
        /// The sender's Parent is taken as its DataListItem; with four items and item 2 clicked,
        /// items 0, 1 and 3 are unchecked.
        /// </summary>
        public void SetFalseone(object sender, EventArgs e)
        {
            RadioButton rb= (RadioButton)sender;
            DataListItem dli = (DataListItem)rb.Parent;
            int i = 0;
            for (i = 0; i < DataList1.Items.Count; i++)
            {
                if (i != dli.ItemIndex)
                {
                    RadioButton rt = (RadioButton)DataList1.Items[i].FindControl("rbttruck");
                    rt.Checked = false;
                }
            }
        }
    }
}
