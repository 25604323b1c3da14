using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Web
{
    /// <summary>
    /// 验证码图片：随机四位数字存入 Session["<参数名>CheckCode"]，参数名由调用页给出
    /// （/code.aspx?ml=… 登录 mlCheckCode，?r=… 注册 rCheckCode，?om=… 在线留言 omCheckCode，?t=… 商品评论 tCheckCode）
    /// </summary>
    public class code : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string checkCode = new Random().Next(10000).ToString("0000");
            Session[(Request.QueryString.Count > 0 ? Request.QueryString.GetKey(0) : "") + "CheckCode"] = checkCode;

            using (Bitmap image = new Bitmap(80, 30))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                g.DrawString(checkCode, font, Brushes.Black, 6, 3);
                image.Save(ms, ImageFormat.Png);
                Response.Clear();
                Response.ContentType = "image/png";
                Response.Cache.SetNoStore();
                Response.BinaryWrite(ms.ToArray());
                Response.End();
            }
        }
    }
}
