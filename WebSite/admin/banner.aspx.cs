using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Gift.Model.ENUM;
namespace WebSite.admin
{
    public partial class banner : BaseAdmin
    {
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
        //增加图片函数
        private void AddPicture(string imgpath, string imgnote, string albumid)
        {

            SQLAccess.DoSql("insert into DB_Flash (flashpic,flashurl,visible,modelid) values ('" + imgpath.Replace("'", "''") + "','" + (imgnote ?? "").Replace("'", "''") + "',1," + albumid + ")");

        }
        private void bind()
        {

            string strSql = @"select * from DB_Model";

            DataSet ds = SQLAccess.GreatDs(strSql);
            DataList1.DataSource = ds;
            DataList1.DataBind();
            #region select
            string sql = @"select top 1 * from DB_Model where visible= 1";
            DataTable dt = new DataTable();
            //创建表
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                Label1.Text = "宽 × 高：" + dt.Rows[0]["width1"].ToString() + " × " + dt.Rows[0]["height1"].ToString();
                DataSet ds1 = SQLAccess.GreatDs("select * from DB_Flash where modelid=" + dt.Rows[0]["modelid"].ToString() + " order by flashid asc");
                DataList2.DataSource = ds1;
                DataList2.DataBind();
            }
            #endregion
            if (Request.QueryString["flashid"] != null && Request.QueryString["action"] != null)
            {
                int flashId;
                if (Request.QueryString["action"].ToString() == "del" && int.TryParse(Request.QueryString["flashid"], out flashId))
                {
                    SQLAccess.DoSql("delete from DB_Flash where flashid=" + flashId);
                }
                Response.Write("<script language=javascript>alert('删除成功');window.location.href='banner.aspx';</script>");
                Response.End();
            }
        }
        public void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            string albumid = info.model("");
            foreach (Control item in DataList1.Controls)
            {
                RadioButton rbt = (RadioButton)item.FindControl("rbttruck");
                if (rbt.Checked == true)
                {
                    albumid = rbt.GroupName;
                }
            }

            HttpFileCollection uploadFiles = System.Web.HttpContext.Current.Request.Files;
            StringBuilder str = new StringBuilder("");
            string[] PicArr = Request.Form.GetValues("text");
            for (int i = 0; i < uploadFiles.Count; i++)
            {

                if (uploadFiles[i].FileName.Length > 0)
                {
                    HttpPostedFile files = uploadFiles[i];
                    //检查文件大小
                    if (files.ContentLength / 1024 > 1024)
                    {
                        str.Append(System.IO.Path.GetFileName(files.FileName) + "---不能大于1024k<br>");
                        break;
                    }
                    //检查上传文件是否合法
                    string fileExtension = System.IO.Path.GetExtension(files.FileName);


                    if (fileExtension != ".jpg" && fileExtension != ".JPG")
                    {
                        if (fileExtension != ".gif" && fileExtension != ".GIF")
                        {
                            str.Append(System.IO.Path.GetFileName(files.FileName) + "---图片格式不对，只能是jpg或gif<br>");
                            break;
                        }
                    }
                }
            }

            if (str.Length <= 0)
            {
                #region
                string head = "pic001";
                string mapPath = Server.MapPath("../uploadfile/flash") + "/" + head;

                if (!System.IO.Directory.Exists(mapPath))
                {
                    System.IO.Directory.CreateDirectory(mapPath);
                }

                Random ran = new Random();
                int i = 1;
                upcontent(albumid);
                for (int u = 0; u < uploadFiles.Count; u++)
                {
                    HttpPostedFile files = uploadFiles[u];
                    string fileName = ""; //原始文件名称
                    string fileExtension = ""; //文件扩展名
                    string saveName = ""; //保存文件名
                    fileName = System.IO.Path.GetFileName(files.FileName);

                    string num = ran.Next(100, 100000000).ToString() + i.ToString();

                    string time = DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString() + num;
                    if (fileName.Length > 0)
                    {
                        fileExtension = System.IO.Path.GetExtension(files.FileName);
                        string serverFileName = mapPath + "/" + time + fileExtension;
                        files.SaveAs(serverFileName);
                        saveName = "flash\\" + head + "\\" + time + fileExtension;
                    }
                    if (fileExtension.ToString() != "")
                    {
                        AddPicture(saveName, PicArr[u], albumid);
                    }

                    i++;
                }
                #endregion
                Response.Write("<script language='javascript'>alert('Flash播放器管理更新成功');window.location.href='banner.aspx';</script>");
                Response.End();
            }
        }
        public void Page_Load(object sender, EventArgs e)
        {


            ValidateLoginRule(ERule.Configuration_FlaPlayer);
            if (!IsPostBack)
            {
                bind();
            }

        }
        public void SetFalseone(object sender, EventArgs e)
        {

            RadioButton t1 = (RadioButton)sender;
            DataListItem item = (DataListItem)t1.Parent;
            for (int hai1 = 0; hai1 < DataList1.Items.Count; hai1++)
            {
                if (!(hai1 == item.ItemIndex))
                {
                    RadioButton t2 = (RadioButton)DataList1.Items[hai1].FindControl("rbttruck");
                    t2.Checked = false;
                }
                else
                {
                    RadioButton t2 = (RadioButton)DataList1.Items[hai1].FindControl("rbttruck");
                    string strSql = "select top 1 * from DB_Model where modelid=" + t2.GroupName;

                    DataTable dt = new DataTable();
                    //创建表
                    dt = SQLAccess.GreatDs(strSql).Tables[0];
                    Label1.Text = "宽 × 高：" + dt.Rows[0]["width1"].ToString() + " × " + dt.Rows[0]["height1"].ToString();
                    DataSet ds1 = SQLAccess.GreatDs("select * from DB_Flash where modelid=" + dt.Rows[0]["modelid"].ToString() + " order by flashid asc");
                    DataList2.DataSource = ds1;
                    DataList2.DataBind();
                }
            }
        }

        //编辑内容
        private void upcontent(string albumid)
        {
            string strSql = "select * from DB_Flash where modelid=" + albumid + " order by flashid asc";

            DataTable dt = new DataTable();
            //创建表
            dt = SQLAccess.GreatDs(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    SQLAccess.DoSql("update [DB_Flash] set [flashurl]='" + (Request.Form["content_" + dr["flashid"].ToString()] ?? "").Replace("'", "''") + "' where flashid=" + dr["flashid"].ToString());
                }
            }
        }

    }
}
