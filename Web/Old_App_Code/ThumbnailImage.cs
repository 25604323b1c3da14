using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Web.Old_App_Code
{
    /// <summary>
    /// 生成缩略图
    /// </summary>
    public class ThumbnailImage
    {
        /// <summary>
        /// 上传图片保存用的扩展名：不是图片扩展名的一律存为.jpg
        /// </summary>
        /// <param name="fileName">上传文件名</param>
        public static string GetImageExtension(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLower();
            if (ext == ".jpg" || ext == ".jpeg" || ext == ".gif" || ext == ".png" || ext == ".bmp")
                return ext;
            return ".jpg";
        }

        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="sourcePath">原图物理路径</param>
        /// <param name="thumbnailPath">缩略图物理路径（按扩展名决定图片格式）</param>
        /// <param name="width">缩略图宽度</param>
        /// <param name="height">缩略图高度</param>
        /// <param name="mode">1：按比例缩放，空白处以背景色填充；其他：拉伸至指定宽高</param>
        /// <param name="backgroundColor">背景色</param>
        public void GetThumbnail(string sourcePath, string thumbnailPath, int width, int height, int mode, Color backgroundColor)
        {
            using (Image source = Image.FromFile(sourcePath))
            using (Bitmap thumbnail = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(thumbnail))
            {
                int drawWidth = width;
                int drawHeight = height;
                if (mode == 1)
                {
                    double scale = Math.Min((double)width / source.Width, (double)height / source.Height);
                    drawWidth = Math.Max(1, (int)Math.Round(source.Width * scale));
                    drawHeight = Math.Max(1, (int)Math.Round(source.Height * scale));
                }
                g.Clear(backgroundColor);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.DrawImage(source, new Rectangle((width - drawWidth) / 2, (height - drawHeight) / 2, drawWidth, drawHeight));

                Directory.CreateDirectory(Path.GetDirectoryName(thumbnailPath));
                thumbnail.Save(thumbnailPath, GetFormat(thumbnailPath));
            }
        }

        /// <summary>
        /// 根据扩展名取得图片格式
        /// </summary>
        private static ImageFormat GetFormat(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".png":
                    return ImageFormat.Png;
                case ".gif":
                    return ImageFormat.Gif;
                case ".bmp":
                    return ImageFormat.Bmp;
                default:
                    return ImageFormat.Jpeg;
            }
        }
    }
}
