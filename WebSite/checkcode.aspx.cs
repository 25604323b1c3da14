using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace WebSite
{
    /// <summary>
    /// 验证码图片：随机四位数字存入 Session["checkCode"]，大小取验证码设置（DB_Shopvode 第 1 行）
    /// </summary>
    public class checkcode : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Random random = new Random();
            string code = random.Next(10000).ToString("0000");
            Session["checkCode"] = code;

            int width = 60, height = 22;
            DataTable dt = SQLAccess.GreatDs("select vodewidth,vodeheight from DB_Shopvode where vodeid=1").Tables[0];
            if (dt.Rows.Count > 0)
            {
                int.TryParse(dt.Rows[0]["vodewidth"].ToString(), out width);
                int.TryParse(dt.Rows[0]["vodeheight"].ToString(), out height);
            }
            using (Bitmap image = new Bitmap(Math.Max(width, 40), Math.Max(height, 16)))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, image.Height * 0.6f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                for (int i = 0; i < 10; i++)
                    g.DrawLine(Pens.Silver, random.Next(image.Width), random.Next(image.Height), random.Next(image.Width), random.Next(image.Height));
                for (int i = 0; i < code.Length; i++)
                    g.DrawString(code.Substring(i, 1), font, Brushes.DarkBlue, i * image.Width / 4f + 2, random.Next(Math.Max(1, image.Height / 4)));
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
