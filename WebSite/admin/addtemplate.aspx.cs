/*
 * Admin page that creates or edits one DB_Model row: a template with a name, a picture path and
 * six width/height pairs. Page_Load first sends visitors without an Adminlogin session to
 * login.aspx. On first load with a tid query value, upbind fills the text boxes from that row.
 * Button1 uploads a file and copies the resulting path into picfile. ImageButton1 saves with an
 * update keyed by tid when present, otherwise an insert, then alerts and redirects to
 * template.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Globalization;

namespace WebSite.admin
{
    public class addtemplate : System.Web.UI.Page
    {
        public HtmlHead Head1;
        public HtmlForm form1;
        public Label Label1;
        public TextBox modelname;
        public TextBox picfile;
        public HtmlInputFile file1;
        public Button Button1;
        public TextBox width1;
        public TextBox height1;
        public TextBox width2;
        public TextBox height2;
        public TextBox width3;
        public TextBox height3;
        public TextBox width4;
        public TextBox height4;
        public TextBox width5;
        public TextBox height5;
        public TextBox width6;
        public TextBox height6;
        public ImageButton ImageButton1;

        public void Button1_Click(System.Object sender, System.EventArgs e)
        {
            // Up returns a numeric string used as an index into Resup, and that entry is written
            // to the response; u1.s is copied into picfile whatever index came back.
            upload u1 = new upload();
            string s11 = u1.Up(file1, "../uploadfile/template/");
            Response.Write(u1.Resup[Convert.ToInt32(s11)]);
            picfile.Text = u1.s;
        }

        public void ImageButton1_Click1(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The same tid value that upbind read chooses update over insert, so a page opened for
            // editing saves back to that modelid; Convert.ToInt32 throws FormatException on a
            // non-numeric tid.
            if (Request.QueryString["tid"] != null)
            {
                // Every size box passes through Number while the SQL text is built, so a blank or
                // non-numeric entry throws before DoSql is called.
                SQLAccess.DoSql("update DB_Model set modelname='" + re.replace(modelname.Text) + "',picfile='" + re.replace(picfile.Text) + "',width1=" + Number(width1.Text) + ",height1=" + Number(height1.Text) + ",width2=" + Number(width2.Text) + ",height2=" + Number(height2.Text) + ",width3=" + Number(width3.Text) + ",height3=" + Number(height3.Text) + ",width4=" + Number(width4.Text) + ",height4=" + Number(height4.Text) + ",width5=" + Number(width5.Text) + ",height5=" + Number(height5.Text) + ",width6=" + Number(width6.Text) + ",height6=" + Number(height6.Text) + " where modelid=" + Convert.ToInt32(Request.QueryString["tid"]) + "");
                Response.Write("<script language='javascript'>alert('模板信息修改成功');window.location.href='template.aspx';</script>");
                // Response.End stops the page right after the script, so the alert and redirect
                // are the last output.
                Response.End();
            }
            else
            {
                // New rows always get the literal 'template' in gnames; the update branch leaves
                // that column as it was.
                SQLAccess.DoSql("insert into DB_Model (modelname,picfile,width1,height1,width2,height2,width3,height3,width4,height4,width5,height5,width6,height6,gnames) values ('" + re.replace(modelname.Text) + "','" + re.replace(picfile.Text) + "'," + Number(width1.Text) + "," + Number(height1.Text) + "," + Number(width2.Text) + "," + Number(height2.Text) + "," + Number(width3.Text) + "," + Number(height3.Text) + "," + Number(width4.Text) + "," + Number(height4.Text) + "," + Number(width5.Text) + "," + Number(height5.Text) + "," + Number(width6.Text) + "," + Number(height6.Text) + ",'template')");
                Response.Write("<script language='javascript'>alert('模板信息添加成功');window.location.href='template.aspx';</script>");
                Response.End();
            }
        }

        public void Page_Load(System.Object sender, System.EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                // Response.End ends the request here, so neither upbind nor any click handler runs
                // without a session; window.top replaces the whole browser window even when this
                // page sits in a frame.
                Response.Write("<script language=javascript>window.top.location.href='login.aspx';</script>");
                Response.End();
            }
            // Filling only on the first load keeps a postback from overwriting the admin's edits
            // with the stored values.
            if (!IsPostBack && Request.QueryString["tid"] != null)
            {
                this.upbind();
                Label1.Text = "修改模板信息";
            }
        }

        /// <summary>
        /// Turns a size entry into an invariant decimal literal for the SQL text. Float allows
        /// surrounding spaces, a sign, a decimal point and an exponent, so " 12.50 " becomes
        /// "12.50" and "1e3" becomes "1000". Thousands separators such as "1,000", an empty string
        /// or other text throw FormatException.
        /// </summary>
        private static string Number(string text)
        {
            return decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        private void upbind()
        {
            // An unknown tid yields an empty table and Rows[0] then throws, so tid must name an
            // existing modelid.
            string sql = "select top 1 * from DB_Model where modelid=" + Convert.ToInt32(Request.QueryString["tid"]);
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            modelname.Text = dt.Rows[0]["modelname"].ToString();
            picfile.Text = dt.Rows[0]["picfile"].ToString();
            width1.Text = dt.Rows[0]["width1"].ToString();
            height1.Text = dt.Rows[0]["height1"].ToString();
            width2.Text = dt.Rows[0]["width2"].ToString();
            height2.Text = dt.Rows[0]["height2"].ToString();
            width3.Text = dt.Rows[0]["width3"].ToString();
            height3.Text = dt.Rows[0]["height3"].ToString();
            width4.Text = dt.Rows[0]["width4"].ToString();
            height4.Text = dt.Rows[0]["height4"].ToString();
            width5.Text = dt.Rows[0]["width5"].ToString();
            height5.Text = dt.Rows[0]["height5"].ToString();
            width6.Text = dt.Rows[0]["width6"].ToString();
            height6.Text = dt.Rows[0]["height6"].ToString();
        }
    }
}
