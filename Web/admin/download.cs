/*
 * Sends a file under the site's /cn folder, named by the url query value, as a download. It
 * honours the start offset of a Range header so an interrupted download can resume. Bytes go out
 * in 10 KB chunks with a flush after each, and the finally block ends the response whether or not
 * the file opened.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.IO;


namespace Web.admin {
    /// <summary>
    /// download 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class download : IHttpHandler {

        public void ProcessRequest(HttpContext context) {
            System.IO.Stream iStream = null;

            // Buffer to read 10K bytes in chunk:
            byte[] buffer = new Byte[10240];

            // Length of the file:
            int length;

            // Total bytes to read:
            long dataToRead;
            // A path whose full form lies outside the mapped /cn folder is cleared. The separator
            // suffix makes a sibling such as /cnx fail the test. With the path cleared, the
            // FileStream open throws and the empty catch leaves only the response end.
            string filePath = HttpContext.Current.Server.MapPath(HttpContext.Current.Request.QueryString["url"]);
            //只下载 /cn 文件夹中的文件
            if (!Path.GetFullPath(filePath).StartsWith(HttpContext.Current.Server.MapPath("/cn") + Path.DirectorySeparatorChar)) filePath = "";

            string filename = System.IO.Path.GetFileName(filePath);
            try {
                // Open the file.
                iStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

                HttpContext.Current.Response.Clear();
                dataToRead = iStream.Length;
                long p = 0;
                // Only the first number of Range is used. For a 1000-byte file and "bytes=200-", p
                // is 200, Content-Range is "bytes 200-999/1000" and Content-Length is 800. A range
                // end is ignored, and a malformed value makes long.Parse throw into the catch.
                if (HttpContext.Current.Request.Headers["Range"] != null) {
                    HttpContext.Current.Response.StatusCode = 206;
                    p = long.Parse(HttpContext.Current.Request.Headers["Range"].Replace("bytes=", "").Split('-')[0]);
                }
                if (p != 0) {
                    HttpContext.Current.Response.AddHeader("Content-Range", "bytes " + p.ToString() + "-" + (dataToRead - 1).ToString() + "/" + dataToRead.ToString());
                }
                HttpContext.Current.Response.AddHeader("Content-Length", (dataToRead - p).ToString());
                HttpContext.Current.Response.ContentType = "application/octet-stream";
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(HttpContext.Current.Request.ContentEncoding.GetBytes(filename)));

                // Seeking to p and subtracting p makes the loop send exactly the bytes after the
                // offset.
                iStream.Position = p;
                dataToRead = dataToRead - p;
                // Read the bytes.
                while (dataToRead > 0) {
                    // A disconnected client sets dataToRead to -1, which leaves the loop without
                    // reading further.
                    if (HttpContext.Current.Response.IsClientConnected) {
                        length = iStream.Read(buffer, 0, 10240);
                        HttpContext.Current.Response.OutputStream.Write(buffer, 0, length);
                        HttpContext.Current.Response.Flush();
                        buffer = new Byte[10240];
                        dataToRead = dataToRead - length;
                    }
                    else {
                        dataToRead = -1;
                    }
                }
            }
            catch { }
            finally {
                if (iStream != null) {
                    iStream.Close();
                }
                HttpContext.Current.Response.End();
            }
        }
         
        public bool IsReusable {
            get {
                return false;
            }
        }
    }
}
