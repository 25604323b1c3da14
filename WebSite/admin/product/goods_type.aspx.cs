/*
 * Manages attribute types in DB_Shuxintype, each with an optional picture. The list shows the rows
 * for the current language, and a query string with "sid" and "action" ends the request, deleting
 * the row first when the action is "del". On save every uploaded file is checked for size and
 * extension before anything is written. If all pass, existing names posted as content_<id> fields
 * are updated first. Each posted file is then saved under uploadfile/flash/pic002 with a generated
 * name and inserted as a new row, paired by position with an entry from the comma-separated "text"
 * form field.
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

namespace WebSite.admin.product
{
    public partial class goods_type : BaseAdmin
    {
        /// <summary>
        /// Always inserts a new row and never updates one; quotes in the name are doubled, and
        /// imgpath is built by the caller from generated characters.
        /// </summary>
        private void AddPicture(string imgpath, string str)
        {
               SQLAccess.DoSql("insert into DB_Shuxintype(shuxiname,languages,pic) values('" + str.ToString().Replace("'", "''") + "'," + info.languages("")+",'"+imgpath+"')");
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Request.Files keeps the file inputs in posted order, and the index used on this
            // collection also picks the matching name in sid.
            HttpFileCollection upfiles = HttpContext.Current.Request.Files;
            StringBuilder errStr = new StringBuilder("");
            // If the "text" field is not posted, strsid is null and Split throws.
            string strsid = Request.Form["text"];
            string[] sid = strsid.Split(',');
            for (int di = 0; di < upfiles.Count; di++)
            {
                if (upfiles[di].FileName.Length > 0)
                {
                    HttpPostedFile getFile = upfiles[di];
                    // Integer division truncates the size: 1,049,599 bytes gives 1024 and passes,
                    // 1,049,600 gives 1025 and is rejected. The break stops at the first bad file,
                    // so at most one message is collected.
                    if (getFile.ContentLength / 1024 > 1024) { errStr.Append(System.IO.Path.GetFileName(getFile.FileName) + "---不能大于1024k<br>"); break; }
                    string fileType0 = System.IO.Path.GetExtension(getFile.FileName);
                    // The extension check is case-sensitive apart from the two listed spellings,
                    // so ".Jpg" is rejected.
                    if (!(fileType0 == ".jpg" || fileType0 == ".JPG") && !(fileType0 == ".gif" || fileType0 == ".GIF")) { errStr.Append(System.IO.Path.GetFileName(getFile.FileName) + "---图片格式不对，只能是jpg或gif<br>"); break; }
                }
            }

            // Any collected error skips every database write and file save below.
            if (errStr.Length <= 0)
            {
                string time02 = "pic002";
                string savePath0 = Server.MapPath("../../uploadfile/flash") + "/" + time02;
                if (!System.IO.Directory.Exists(savePath0))
                {
                    System.IO.Directory.CreateDirectory(savePath0);
                }
                Random ROM = new Random();
                int j = 1;
                // Names are updated before the file loop, so edits to existing names are saved
                // even when no file was chosen.
                upcontent();
                for (int i = 0; i < upfiles.Count; i++)
                {
                    HttpPostedFile upFile = upfiles[i];
                    string htmlimg2 = "";
                    string savethumbPath = "";
                    string fileType1 = "";
                    string imgname = System.IO.Path.GetFileName(upFile.FileName);
                    // The name joins the current minute, second and millisecond, a random number
                    // from 100 up to 100000000, and the counter j; for example 5, 7, 42, 1234 and
                    // 1 give "574212341".
                    string strROM = ROM.Next(100, 100000000).ToString() + j.ToString();
                    string strRoad = System.DateTime.Now.Minute.ToString() + System.DateTime.Now.Second.ToString() + System.DateTime.Now.Millisecond.ToString() + strROM;
                    if (imgname.Length > 0)
                    {
                        fileType1 = System.IO.Path.GetExtension(upFile.FileName);
                        string savePath1 = savePath0 + "/" + strRoad + fileType1;
                        upFile.SaveAs(savePath1);
                        // The stored path is relative to uploadfile and uses backslashes.
                        htmlimg2 = "flash\\" + time02 + "\\" + strRoad + fileType1 + "";
                    }

                    // An empty file slot leaves fileType1 empty and inserts nothing, but i and j
                    // still advance, so later files stay paired with their sid entries.
                    if (fileType1.ToString() != "")
                    {
                        // Throws IndexOutOfRangeException when "text" holds fewer comma-separated
                        // names than there are file inputs.
                        AddPicture(htmlimg2, sid[i].ToString());
                    }
                    j++;
                }
                Response.Write("<script language='javascript'>alert('更新成功');window.location.href='goods_type.aspx';</script>");
                Response.End();
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            ValidateLoginRule(Gift.Model.ENUM.ERule.Proties);
            if (!IsPostBack)
           {
                  upbind();
                  
            }
        }
        /// <summary>
        /// The list is bound before a delete is handled, but the response then ends and the
        /// redirect reloads the list without the removed row.
        /// </summary>
        private void upbind()
        {
            DataList1.DataSource = SQLAccess.GreatDs("select * from DB_Shuxintype where languages=" + info.languages(""));
            DataList1.DataBind();
            // Any action value ends the response with the alert and redirect; only "del" deletes a
            // row.
            if (Request.QueryString["sid"] != null && Request.QueryString["action"] != null)
            {
                if (Request.QueryString["action"].ToString() == "del")
                {
                    int sid;
                    int.TryParse(Request.QueryString["sid"], out sid);
                    SQLAccess.DoSql("delete from DB_Shuxintype where shuxinid=" + sid);
                }
                Response.Write("<script language='javascript'>alert('删除成功');window.location.href='goods_type.aspx';</script>");
                Response.End();
            }
            
        }
        /// <summary>
        /// Walks every row in every language and updates only rows whose content_&lt;id&gt; field
        /// was posted, so names shown on this page can change while other rows are skipped.
        /// </summary>
        private void upcontent()
        {
            string strsql = "select * from DB_Shuxintype order by shuxinid asc";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strsql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (Request.Form["content_" + dr["shuxinid"].ToString()] == null) continue;
                    SQLAccess.DoSql("update [DB_Shuxintype] set [shuxiname]='" + Request.Form["content_" + dr["shuxinid"].ToString()].Replace("'", "''") + "' where shuxinid=" + dr["shuxinid"].ToString());
                }
            }
        }
    }
}
