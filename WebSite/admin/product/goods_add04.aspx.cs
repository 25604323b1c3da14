/*
 * Manages the picture album of the product given by the pid query value. Page_Load sends the user
 * to the login page when there is no Adminlogin session, and on a first load with pid, upbind
 * lists the pictures and handles a del action for a picid. ImageButton1_Click first checks every
 * uploaded file for size and extension and stops at the first problem. When all files pass, it
 * saves caption edits for the existing pictures through upcontent. It then stores each new file
 * under uploadfile/PicBase/pic001 and inserts a row with the caption from the matching "text"
 * field. Finally it alerts and reloads the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;



namespace WebSite.admin.product
{
    public partial class goods_add04 : System.Web.UI.Page
    {
        /// <summary>
        /// Inserts one album row. Quotes in the caption are doubled so it stays inside the SQL
        /// literal. albumid is written unquoted, so it must be numeric text, as ppid is.
        /// </summary>
        private void AddPicture(string imgpath, string imgnote, string albumid)
        {
            SQLAccess.DoSql("insert into DB_Shoppic(picurl,content,proid) values('" + imgpath + "','" + imgnote.Replace("'", "''") + "'," + albumid + ")");
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {

            if (Request.QueryString["pid"] != null)
            {
                HttpFileCollection uploadFiles = System.Web.HttpContext.Current.Request.Files;
                StringBuilder mes = new StringBuilder("");
                // Captions for new uploads are taken by position: sshow[i] belongs to the i-th
                // file input, so the "text" fields must appear in the same order as the file
                // inputs.
                string[] sshow = Request.Form.GetValues("text");
                // Converting to int makes sure the product id is numeric. A non-numeric pid throws
                // FormatException.
                string ppid = Convert.ToInt32(Request.QueryString["pid"]).ToString();
                for (int iFile = 0; iFile < uploadFiles.Count; iFile++)
                {
                    // File inputs left empty have no file name and are skipped during validation.
                    if (uploadFiles[iFile].FileName.Length > 0)
                    {
                        HttpPostedFile uplFile = uploadFiles[iFile];
                        // This uses integer division, so 1,049,599 bytes gives 1024 and passes,
                        // while 1,049,600 bytes gives 1025 and is rejected.
                        if (uplFile.ContentLength / 1024 > 1024)
                        {
                            mes.Append(Path.GetFileName(uplFile.FileName) + "---不能大于1024k" + "<br>");
                            // The loop breaks at the first bad file, so at most one message is
                            // collected. Any message stops all saving below.
                            break;
                        }
                        else
                        {
                            string fileExtension = System.IO.Path.GetExtension(uplFile.FileName);
                            // The check is case-sensitive, so only all-lowercase or all-uppercase
                            // .jpg and .gif pass. For example, ".Jpg" is rejected.
                            if (fileExtension != ".jpg" && fileExtension != ".JPG" && fileExtension != ".gif" && fileExtension != ".GIF")
                            {
                                mes.Append(Path.GetFileName(uplFile.FileName) + "---图片格式不对，只能是jpg或gif" + "<br>");
                                break;
                            }
                        }

                    }
                }

                if (mes.Length <= 0)
                {
                    // Every upload goes into the same fixed subfolder, which is created on first
                    // use.
                    string newpath = "pic001";
                    //上传目录相对路径
                    string path = Server.MapPath("../../uploadfile/PicBase") + "/" + newpath;
                    //判断目录是否存在，如果不存在，创建该目录
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    Random ran = new Random();
                    int Count = 1;
                    // Existing captions are saved before any new rows are inserted, so upcontent
                    // only touches pictures that were already in the album.
                    upcontent(ppid);
                    for (int iFile = 0; iFile < uploadFiles.Count; iFile++)
                    {
                        HttpPostedFile uplFile = uploadFiles[iFile];
                        string savepath = "";
                        string fileExtension = "";
                        string oevar_uploadfilepath = "";
                        savepath = System.IO.Path.GetFileName(uplFile.FileName);
                        // The file name is minute, second and millisecond, then a random number,
                        // then Count. For example, 5:07.030 with random 12345 and Count 2 gives
                        // "5730123452".
                        string a = ran.Next(100, 100000000).ToString() + Count.ToString();
                        oevar_uploadfilepath = System.DateTime.Now.Minute.ToString() + System.DateTime.Now.Second.ToString() + System.DateTime.Now.Millisecond.ToString() + a;
                        if (savepath.Length > 0)
                        {
                            fileExtension = System.IO.Path.GetExtension(uplFile.FileName);
                            string posattr = path + "/" + oevar_uploadfilepath + fileExtension;
                            uplFile.SaveAs(posattr);
                            // The stored path is relative to uploadfile and uses backslashes,
                            // unlike the physical save path.
                            oevar_uploadfilepath = "PicBase\\" + newpath + "\\" + oevar_uploadfilepath + fileExtension;
                        }
                        // Empty inputs leave fileExtension blank, so no row is inserted for them.
                        if (fileExtension.ToString() != "")
                        {
                            AddPicture(oevar_uploadfilepath, sshow[iFile], ppid);
                        }
                        Count += 1;

                    }

                    Response.Write("<script language='javascript'>alert('商品相册更新成功');window.location.href='goods_add04.aspx?pid=" + Request.QueryString["pid"] + "';</script>");
                    Response.End();
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }

            // The image button posts back only when the client-side clicka function returns true.
            ImageButton1.Attributes["onclick"] = "return clicka();";
            if (!(IsPostBack) && Request.QueryString["pid"] != null)
            {
                this.upbind();
            }
        }
        /// <summary>
        /// Binds the album list, then handles a delete request. After the delete it redirects, so
        /// the list is reloaded without the removed picture.
        /// </summary>
        private void upbind()
        {
            int pid = Convert.ToInt32(Request.QueryString["pid"]);
            DataSet di = SQLAccess.GreatDs("select * from DB_Shoppic where proid=" + pid + " order by picid asc");
            DataList1.DataSource = (di);
            DataList1.DataBind();

            if (Request.QueryString["picid"] != null && Request.QueryString["action"] != null && Request.QueryString["action"].ToString() == "del")
            {
                // Only the database row is deleted here.
                SQLAccess.DoSql("delete from DB_Shoppic where picid=" + Convert.ToInt32(Request.QueryString["picid"]) + "");
                Response.Write("<script language='javascript'>window.location.href='goods_add04.aspx?pid=" + Request.QueryString["pid"] + "';</script>");
                Response.End();
            }
        }
        /// <summary>
        /// For each existing picture of the product, reads the form field named content_ plus its
        /// picid (for example content_42) and writes it as the new caption. A missing field becomes
        /// an empty string and clears the caption.
        /// </summary>
        private void upcontent(string albumid)
        {
            string strsql = "select * from DB_Shoppic where proid=" + albumid + " order by picid asc";
            DataTable at = new DataTable();
            at = SQLAccess.GreatDs(strsql).Tables[0];
            if (at.Rows.Count > 0)
            {
                foreach (DataRow aa in at.Rows)
                {
                    SQLAccess.DoSql("update [DB_Shoppic] set [content]='" + (Request.Form["content_" + aa["picid"].ToString()] ?? "").Replace("'", "''") + "' where picid=" + aa["picid"].ToString() + "");
                }

            }
        }
    }
}
