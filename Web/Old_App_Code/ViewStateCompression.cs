using System;
using System.IO;
using System.IO.Compression;

namespace Web.Old_App_Code
{
    /// <summary>
    /// 视图状态压缩（后台列表页把压缩后的ViewState存入__MSPVSTATE隐藏域）
    /// </summary>
    public class ViewStateCompression
    {
        /// <summary>
        /// 视图状态校验密钥：各页须用同一个（Mono的LosFormatter把它设为整个网站的校验密钥）
        /// </summary>
        public static readonly string MacKey = Guid.NewGuid().ToString("N");

        /// <summary>
        /// GZip压缩
        /// </summary>
        /// <param name="data">ViewState字节</param>
        /// <returns>压缩后的字节</returns>
        public static byte[] Compress(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// GZip解压
        /// </summary>
        /// <param name="data">压缩后的字节</param>
        /// <returns>ViewState字节</returns>
        public static byte[] DeCompress(byte[] data)
        {
            using (GZipStream gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
