using System;
using System.Web;

namespace WebSite
{
    /// <summary>
    /// 公共方法：网址、字符串
    /// </summary>
    public class fun
    {
        /// <summary>
        /// 网站的网址，如 http://host/
        /// </summary>
        public static string geturl(string str)
        {
            HttpRequest request = HttpContext.Current.Request;
            return request.Url.Scheme + "://" + request.Url.Authority + VirtualPathUtility.ToAbsolute("~/");
        }

        /// <summary>
        /// 前台页面（cn 目录）的网址前缀
        /// </summary>
        public static string geturl1(string str)
        {
            return VirtualPathUtility.ToAbsolute("~/cn/");
        }

        /// <summary>
        /// 左边 length 个字符
        /// </summary>
        public static string Left(string str, int length)
        {
            return str == null || str.Length <= length ? str : str.Substring(0, length);
        }

        /// <summary>
        /// length 位的随机字符串（数字和小写字母）
        /// </summary>
        public static string GetGuidRandom(int length)
        {
            return Guid.NewGuid().ToString("N").Substring(0, length);
        }
    }
}
