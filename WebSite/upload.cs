using System;
using System.IO;
using System.Web;
using System.Web.UI.HtmlControls;

namespace WebSite
{
    /// <summary>
    /// 上传图片和 Flash 文件
    /// </summary>
    public class upload
    {
        /// <summary>
        /// 上传结果的提示，以 Up 的返回值为下标
        /// </summary>
        public string[] Resup = new string[] {
            "<script language=javascript>alert('上传成功！');</script>",
            "<script language=javascript>alert('请选择要上传的文件！');</script>",
            "<script language=javascript>alert('只能上传 jpg、gif、png、bmp、swf 文件！');</script>"
        };

        /// <summary>
        /// 保存后的文件名
        /// </summary>
        public string s = "";

        /// <summary>
        /// 把文件以新名字存入 path 目录（相对于当前页），返回 Resup 的下标
        /// </summary>
        public string Up(HtmlInputFile file, string path)
        {
            if (file.PostedFile == null || file.PostedFile.ContentLength == 0)
                return "1";
            string ext = Path.GetExtension(file.PostedFile.FileName).ToLower();
            if (Array.IndexOf(new string[] { ".jpg", ".jpeg", ".gif", ".png", ".bmp", ".swf" }, ext) < 0)
                return "2";
            string dir = HttpContext.Current.Server.MapPath(path);
            Directory.CreateDirectory(dir);
            s = DateTime.Now.ToString("yyyyMMddHHmmssfff") + ext;
            file.PostedFile.SaveAs(Path.Combine(dir, s));
            return "0";
        }
    }
}
