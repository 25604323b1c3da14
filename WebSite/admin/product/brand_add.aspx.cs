/*
 * Creates or edits a brand row in DB_Pinpai, with the "pid" query string choosing edit mode.
 * Page_Load checks the Electronic rule through ValidateLoginRule, attaches the CheckFrm client
 * check to the save button, and on the first load with a pid fills the form from that row. The
 * upload button puts its result into pinpailogo, which both save paths then store. After the
 * update or insert the response ends with a script that alerts and sends the browser to
 * brand.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.product
{
    public partial class brand_add : BaseAdmin
    {
        /// <summary>
        /// Both save paths read pinpailogo.Text, so an upload must happen before saving for a new
        /// logo to be stored.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            upload b = new upload();
            string id = b.Up(file1, "../../uploadfile/product/");
            // The returned id is turned into an int to pick the message from Resup; a non-numeric
            // id throws FormatException.
            Response.Write(b.Resup[Convert.ToInt32(id)]);
            pinpailogo.Text = b.s;
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Only the presence of pid decides between update and insert; a non-numeric pid parses
            // to 0 and the update then targets pinpaiid=0.
            if (Request.QueryString["pid"] != null)
            {
                int pid;
                int.TryParse(Request.QueryString["pid"], out pid);
                // The update leaves languages alone, so an edited brand keeps the language it was
                // created with.
                SQLAccess.DoSql("update DB_Pinpai set pinpainame='" + re.replace(pinpainame.Value) + "',pinpaiorder=" + Convert.ToInt32(pinpaiorder.Value) + ",visible=" + (CheckBox1.Checked ? 1 : 0) + ",isnew=" + (CheckBox2.Checked ? 1 : 0) + ",pinpaicontent='" + re.replace(pinpaicontent.Text) + "',pinpailogo='" + re.replace(pinpailogo.Text) + "',pinpaiurl='" + re.replace(pinpaiurl.Value) + "' where pinpaiid=" + pid + "");
                Response.Write("<script language='javascript'>alert('商品品牌修改成功');window.location.href='brand.aspx';</script>");
                Response.End();
            }
            else
            {
                // Convert.ToInt32 throws on an empty or non-numeric order field, and each checkbox
                // is stored as 1 or 0.
                SQLAccess.DoSql("insert into DB_Pinpai (pinpainame,pinpaiurl,pinpailogo,pinpaicontent,pinpaiorder,visible,isnew,languages) values ('" + re.replace(pinpainame.Value) + "','" + re.replace(pinpaiurl.Value) + "','" + re.replace(pinpailogo.Text) + "','" + re.replace(pinpaicontent.Text) + "'," + Convert.ToInt32(pinpaiorder.Value) + "," + (CheckBox1.Checked ? 1 : 0) + "," + (CheckBox2.Checked ? 1 : 0) + "," + info.languages("") + ")");
                Response.Write("<script language='javascript'>alert('商品品牌添加成功');window.location.href='brand.aspx';</script>");
                Response.End();
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            ValidateLoginRule(Gift.Model.ENUM.ERule.Electronic);
            // Returning the script result makes the browser cancel the postback when CheckFrm
            // returns false.
            ImageButton1.Attributes["onclick"] = "return CheckFrm()";
            // Filling the form only on the first GET keeps an edit that is being posted back from
            // being overwritten by the stored values.
            if (!IsPostBack && Request.QueryString["pid"] != null)
            {
                upbind();
            }
        }
        /// <summary>
        /// If no brand has this pinpaiid, Rows[0] throws.
        /// </summary>
        private void upbind()
        {
            int pid;
            int.TryParse(Request.QueryString["pid"], out pid);
            string sql = "select top 1 * from DB_Pinpai where pinpaiid=" + pid;
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            pinpainame.Value = dt.Rows[0]["pinpainame"].ToString();
            pinpaiurl.Value = dt.Rows[0]["pinpaiurl"].ToString();
            pinpaiorder.Value = dt.Rows[0]["pinpaiorder"].ToString();
            pinpailogo.Text = dt.Rows[0]["pinpailogo"].ToString();
            // Stored "<br/>" tags become newlines so the text box shows line breaks; other break
            // spellings such as "<br>" are left unchanged.
            pinpaicontent.Text = dt.Rows[0]["pinpaicontent"].ToString().Replace("<br/>", "\n");
            CheckBox1.Checked = Convert.ToBoolean(dt.Rows[0]["visible"]);
            // Convert.ToBoolean treats any nonzero value as checked.
            CheckBox2.Checked = Convert.ToBoolean(dt.Rows[0]["isnew"]);
        }
    }
}
