using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Gift.Utile;
using JRO;
using System.Data.OleDb;
namespace WebSite.admin
{
    public partial class admin_db : System.Web.UI.Page
    {
        public void Compact(string mdbPath)
        {
            string strDatetimeBackUpFileName = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + ".bak";
            string strTempMdbPath = mdbPath.Substring(0, mdbPath.LastIndexOf("\\") + 1) + strDatetimeBackUpFileName;
            string tmpHead = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strTempMdbPath;
            string tmpHead1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mdbPath;
            JRO.JetEngine jetEngine = new JRO.JetEngineClass();
            jetEngine.CompactDatabase(tmpHead1, tmpHead);
            System.IO.File.Copy(strTempMdbPath, mdbPath, true);
            System.IO.File.Delete(strTempMdbPath);
            
        }


        public void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            if (!Directory.Exists(Request.PhysicalApplicationPath + "/" + re.replace(TextBox2.Text)))
            {
                Directory.CreateDirectory(Request.PhysicalApplicationPath + "/" + re.replace(TextBox2.Text));
            }
            if (!System.IO.File.Exists(Server.MapPath("../" + re.replace(TextBox1.Text))))
            {
                Response.Write("<script language=javascript>alert('当前数据库不存在');window.history.go(-1);</script>");
                Response.End();
            }
            System.IO.File.Copy(Server.MapPath("../" + re.replace(TextBox1.Text)), Request.PhysicalApplicationPath + "/Databackcopy/" + re.replace(TextBox3.Text), true);
            Response.Write("<script language=javascript>alert('数据库备份成功');window.location.href='admin_db.aspx';</script>");
            
        }
        public void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            if (!System.IO.File.Exists(Server.MapPath("../" + re.replace(TextBox4.Text))))
            {
                Response.Write("<script language=javascript>alert('备份数据库不存在');window.history.go(-1);</script>");
                Response.End();
            }
            System.IO.File.Copy(Server.MapPath("../" + re.replace(TextBox4.Text)), Server.MapPath("../" + re.replace(TextBox5.Text)), true);
            Response.Write("<script language=javascript>alert('数据库备份成功');window.location.href='admin_db.aspx';</script>");
        }
        public void ImageButton3_Click(object sender, ImageClickEventArgs e)
        {
            if (!System.IO.File.Exists(Server.MapPath("../" + re.replace(TextBox6.Text))))
            {
                Response.Write("<script language=javascript>alert('压缩数据库不存在');window.history.go(-1);</script>");
                Response.End();
            }
            Compact(Server.MapPath("../" + re.replace(TextBox6.Text)));
            Response.Write("<script language=javascript>alert('数据库压缩成功');window.location.href='admin_db.aspx';</script>");
            
        }
        public void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='login.aspx';</script>");
                Response.End();
            }
        }
        public global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)this.Context.ApplicationInstance;
            }
        }
        public new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }
    }
}
