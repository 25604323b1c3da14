/*
 * Loads one settings row of DB_Shopvode (vodeid 1) into an admin form and writes the edited values
 * back to that same row. On a first request Page_Load calls Bind, which copies the width, height,
 * four vodename flags and the isvode choice into the controls. The image button updates the row
 * and then sends a script that reloads this page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.system
{
    public class captcha_manage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Image Image1;
        protected CheckBox vodename1;
        protected CheckBox vodename2;
        protected CheckBox vodename3;
        protected CheckBox vodename4;
        protected RadioButtonList isvode;
        protected HtmlInputText vodewidth;
        protected HtmlInputText vodeheight;
        protected ImageButton ImageButton1;

        void Bind()
        {
            string strsql = "select * from DB_Shopvode where vodeid=1";
            System.Data.DataTable dt = new System.Data.DataTable();
            dt = SQLAccess.GreatDs(strsql).Tables[0];
            // When no row with vodeid 1 exists, the controls keep their markup defaults; the bool
            // casts need non-null flag columns, since casting DBNull to bool throws.
            if (dt.Rows.Count > 0)
            {
                vodewidth.Value = dt.Rows[0]["vodewidth"].ToString();
                vodeheight.Value = dt.Rows[0]["vodeheight"].ToString();
                vodename1.Checked = (bool)dt.Rows[0]["vodename1"];
                vodename2.Checked = (bool)dt.Rows[0]["vodename2"];
                vodename3.Checked = (bool)dt.Rows[0]["vodename3"];
                vodename4.Checked = (bool)dt.Rows[0]["vodename4"];
                isvode.SelectedValue = dt.Rows[0]["isvode"].ToString();
            }
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // int.Parse throws a FormatException on an empty or non-numeric size box, so no update
            // runs then; a value such as " 080" is stored as 80.
            SQLAccess.DoSql("update DB_Shopvode set vodename1=" + (vodename1.Checked ? "1" : "0") + ",vodename2=" + (vodename2.Checked) + ",vodename3=" + (vodename3.Checked) + ",vodename4=" + (vodename4.Checked) + ",isvode=" + re.replace(isvode.SelectedValue) + ",vodewidth=" + int.Parse(vodewidth.Value.Trim()).ToString() + ",vodeheight=" + int.Parse(vodeheight.Value.Trim()).ToString() + " where vodeid=1");
            // The script redirect makes the browser send a fresh GET, so Bind shows the stored
            // values again; Response.End stops the rest of the page from rendering.
            Response.Write("<script language='javascript'>window.location.href='captcha_manage.aspx';</script>");
            Response.End(); 
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps posted control values from being overwritten
            // before ImageButton1_Click reads them.
            if (!IsPostBack)
            {
                Bind();
            }
        }
    }
}
