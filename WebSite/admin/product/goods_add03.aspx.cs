/*
 * Edits a product's extra settings and its list of captioned pictures. On first load with "pid",
 * upbind fills the form controls from the product row and lists the product's pictures in
 * DataList1. It also handles a "del" action that deletes one picture and reloads the page.
 * ImageButton1_Click writes the controls back into the product row and checks the uploaded files
 * for size and jpg/gif extension, stopping at the first file that fails. Only when every checked
 * file passes does it rewrite the existing captions through upcontent and save each new file with
 * its own DB_Spe row. Both paths end with a script that reloads this page for the same pid.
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
using System.IO;


namespace WebSite.admin.product
{
    public partial class goods_add03 : System.Web.UI.Page
    {
        /// <summary>
        /// Keeps the value only if it parses as a signed decimal in the invariant culture;
        /// otherwise returns "", so "7" stays "7" and "7;x" becomes "".
        /// </summary>
        private static string SqlNumber(string value)
        {
            decimal number;
            if (value != null && decimal.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                return value;
            }
            return "";
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null is returned as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Inserts one picture row that links the stored relative path and caption to the product
        /// id passed as albumid.
        /// </summary>
        private void AddPicture(string imgpath, string imgnote, string albumid)
        {
            SQLAccess.DoSql("insert into DB_Spe(spepic,spename,proid) values('" + SqlText(imgpath) + "','" + SqlText(imgnote) + "'," + SqlNumber(albumid) + ")");
        }

        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Request.QueryString["pid"] != null)
            {
                // An empty order field is stored as 0, and any other value goes through
                // Convert.ToInt32, which throws on non-integer text. Each checkbox is written as 1
                // or 0. This update runs before the files are checked, so it is saved even when an
                // upload is rejected later.
                SQLAccess.DoSql("update DB_Shoppro set proorder=" + (proorder.Value == "" ? "0" : Convert.ToInt32(proorder.Value).ToString()) + ",proweight1='" + re.replace(proweight1.Value) + "',proweight2='" + re.replace(proweight2.Value) + "',proku1=" + re.replace(proku1.Value) + ",proku2=" + re.replace(proku2.Value) + ",proisnew1=" + (proisnew1.Checked ? "1" : "0") + ",proisnew2=" + (proisnew2.Checked ? "1" : "0") + ",proisnew3=" + (proisnew3.Checked ? "1" : "0") + ",proisnew4=" + (proisnew4.Checked ? "1" : "0") + ",proisnews2=" + (CheckBox2.Checked ? "1" : "0") + ",proisnews1=" + (CheckBox1.Checked ? "1" : "0") + ",proisnews3=" + (CheckBox3.Checked ? "1" : "0") + ",proisnews4=" + (CheckBox4.Checked ? "1" : "0") + ",proisnews5=" + (CheckBox5.Checked ? "1" : "0") + ",proisshow=" + (proisshow.Checked ? "1" : "0") + ",proisp=" + (proisp.Checked ? "1" : "0") + ",prokey='" + re.replace(prokey.Value) + "',promark='" + re.replace(promark.Text) + "' where proid=" + SqlNumber(Request.QueryString["pid"]) + "");

                HttpFileCollection files = System.Web.HttpContext.Current.Request.Files;
                System.Text.StringBuilder newsString = new System.Text.StringBuilder("");
                // Gives one caption per file input, read by the same index i in the save loop, so
                // the form must post the caption fields in the same order as the file inputs, with
                // at least as many entries.
                string[] allnote = Request.Form["text"].Split(',');
                string new_user = Request.QueryString["pid"].ToString();
                for (int i = 0; i < files.Count; i++)
                {
                    if (files[i].FileName.Length > 0)
                    {
                        HttpPostedFile theFile = files[i];
                        // The integer division works in whole kilobytes, so the limit is 1,049,599
                        // bytes (1024 KB after truncation), and 1,049,600 bytes (1025) is
                        // rejected.
                        if (theFile.ContentLength / 1024 > 1024)
                        {
                            newsString.Append(System.IO.Path.GetFileName(theFile.FileName) + "---不能大于1024k<br>");
                            // Only the first failing file produces a message, because the loop
                            // stops there.
                            break;
                        }
                        else
                        {
                            string strImgType = System.IO.Path.GetExtension(theFile.FileName);
                            // The check is case-sensitive against exactly four spellings, so
                            // ".Jpg" and ".jpeg" are rejected.
                            if (strImgType != ".jpg" && strImgType != ".JPG" && strImgType != ".gif" && strImgType != ".GIF")
                            {
                                newsString.Append(System.IO.Path.GetFileName(theFile.FileName) + "---图片格式不对，只能是jpg或gif<br>");
                                break;
                            }
                        }
                    }
                }
                // When any file failed, no captions or pictures are written, but the success
                // script below still runs.
                if (newsString.Length <= 0)
                {
                    string ymd = "pic003";
                    // All pictures go into one fixed subfolder, pic003, under uploadfile/PicBase,
                    // which is created if it is missing.
                    string pdir = Server.MapPath("../../uploadfile/PicBase") + "/" + ymd;
                    if (!System.IO.Directory.Exists(pdir))
                    {
                        System.IO.Directory.CreateDirectory(pdir);
                    }
                    System.Random rm = new Random();
                    int k = 1;
                    // Runs before any new rows are inserted, so it only rewrites the captions of
                    // pictures that already existed.
                    upcontent(new_user);
                    for (int i = 0; i < files.Count; i++)
                    {
                        HttpPostedFile thisFile = files[i];
                        string fname = "";
                        string kzm = "";
                        string dzpath = "";
                        fname = System.IO.Path.GetFileName(thisFile.FileName);
                        string sj = rm.Next(100, 100000000).ToString() + k.ToString();
                        // The name joins minute, second and millisecond without padding, then the
                        // random number and the counter k. For example, minute 5, second 7,
                        // millisecond 30, random 4821 and k 1 give "5730" + "48211" = "573048211".
                        string filename = DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString() + sj;
                        if (fname.Length > 0)
                        {
                            kzm = System.IO.Path.GetExtension(thisFile.FileName);
                            string thisPath = pdir + "/" + filename + kzm;
                            thisFile.SaveAs(thisPath);
                            // The stored path is relative and uses backslashes; it stays empty for
                            // inputs that have no file.
                            dzpath = "PicBase\\" + ymd + "\\" + filename + kzm;
                        }
                        // A row is only inserted when the caption at the same index is non-empty,
                        // so a file with an empty caption is saved to disk without a row, and a
                        // caption without a file gives a row with an empty path.
                        if (allnote[i].ToString() != "")
                        {
                            AddPicture(dzpath, allnote[i], new_user);
                        }
                        k = k + 1;
                    }
                }
                // JavaScriptStringEncode escapes the pid before it goes into the script's string
                // literal.
                Response.Write("<script language='javascript'>alert('产品其它信息修改成功');window.location.href='goods_add03.aspx?pid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["pid"]) + "';</script>");
                Response.End();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }

            // The postback only goes ahead when the client function clicka() does not return
            // false.
            ImageButton1.Attributes["onclick"] = "return clicka();";
            if (!IsPostBack && Request.QueryString["pid"] != null)
            {
                upbind();
            }
        }

        private void upbind()
        {
            DataSet ds = SQLAccess.GreatDs("select * from DB_Spe where proid=" + SqlNumber(Request.QueryString["pid"]) + " order by speid asc");
            DataList1.DataSource = ds;
            DataList1.DataBind();

            // Rows[0] needs an existing product row. proisshow and proisp are cast directly, so a
            // null there throws, while the other flags treat a null (empty ToString) as unchecked.
            string sql = "select top 1 * from DB_Shoppro where proid=" + SqlNumber(Request.QueryString["pid"]) + "";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            proweight1.Value = dt.Rows[0]["proweight1"].ToString();
            proweight2.Value = dt.Rows[0]["proweight2"].ToString();
            proku1.Value = dt.Rows[0]["proku1"].ToString();
            proku2.Value = dt.Rows[0]["proku2"].ToString();
            proisnew1.Checked = (dt.Rows[0]["proisnew1"].ToString() != "" ? (bool)dt.Rows[0]["proisnew1"] : false);
            proisnew2.Checked = (dt.Rows[0]["proisnew2"].ToString() != "" ? (bool)dt.Rows[0]["proisnew2"] : false);
            proisnew3.Checked = (dt.Rows[0]["proisnew3"].ToString() != "" ? (bool)dt.Rows[0]["proisnew3"] : false);
            proisnew4.Checked = (dt.Rows[0]["proisnew4"].ToString() != "" ? (bool)dt.Rows[0]["proisnew4"] : false);
            proisshow.Checked = (bool)dt.Rows[0]["proisshow"];
            proisp.Checked = (bool)dt.Rows[0]["proisp"];
            prokey.Value = dt.Rows[0]["prokey"].ToString();
            promark.Text = dt.Rows[0]["promark"].ToString();
            proorder.Value = dt.Rows[0]["proorder"].ToString();
            CheckBox1.Checked = (dt.Rows[0]["proisnews1"].ToString() != "" ? (bool)dt.Rows[0]["proisnews1"] : false);
            CheckBox2.Checked = (dt.Rows[0]["proisnews2"].ToString() != "" ? (bool)dt.Rows[0]["proisnews2"] : false);
            CheckBox3.Checked = (dt.Rows[0]["proisnews3"].ToString() != "" ? (bool)dt.Rows[0]["proisnews3"] : false);
            CheckBox4.Checked = (dt.Rows[0]["proisnews4"].ToString() != "" ? (bool)dt.Rows[0]["proisnews4"] : false);
            CheckBox5.Checked = (dt.Rows[0]["proisnews5"].ToString() != "" ? (bool)dt.Rows[0]["proisnews5"] : false);

            // The delete action runs only on a first load with pid, after the controls are filled.
            // Response.End stops the page once the reload script has been written.
            if ((Request.QueryString["speid"] != null) && (Request.QueryString["action"] != null))
            {
                if (Request.QueryString["action"].ToString() == "del")
                {
                    SQLAccess.DoSql("delete from DB_Spe where speid=" + SqlNumber(Request.QueryString["speid"].ToString()) + "");
                    Response.Write("<script language='javascript'>window.location.href='goods_add03.aspx?pid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["pid"]) + "';</script>");
                    Response.End();
                }
            }
        }

        /// <summary>
        /// For each existing picture row, reads the posted field "content_" + speid and stores it
        /// as the caption. A missing field gives null from SqlText, which concatenates as an empty
        /// caption.
        /// </summary>
        private void upcontent(string albumid)
        {
            string sql = "select * from DB_Spe where proid=" + SqlNumber(albumid) + " order by speid asc";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow rs in dt.Rows)
                {
                    SQLAccess.DoSql("update [DB_Spe] set [spename]='" + SqlText(Request.Form["content_" + rs["speid"].ToString()]) + "' where speid=" + rs["speid"].ToString() + "");
                }
            }
        }
    }
}
