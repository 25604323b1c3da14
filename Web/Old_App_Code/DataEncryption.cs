using System;
using System.Text;
using System.Security.Cryptography;

namespace Web.Old_App_Code
{
    /// <summary>
    /// 数据加密
    /// </summary>
    public class DataEncryption
    {
        /// <summary>
        /// MD5加密（32位大写）
        /// </summary>
        /// <param name="str">明文</param>
        /// <returns>密文</returns>
        public string MD5Encrypt(string str)
        {
            StringBuilder sb = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(str)))
                    sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
