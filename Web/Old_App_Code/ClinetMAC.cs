using System;
using System.Web;

namespace Web.Old_App_Code
{
    /// <summary>
    /// 客户端信息
    /// </summary>
    public class ClinetMAC
    {
        /// <summary>
        /// 获取客户端IP地址（取连接的远端地址，不信任可伪造的X-Forwarded-For请求头）
        /// </summary>
        /// <returns>IP地址</returns>
        public string GetIPAddress()
        {
            HttpContext context = HttpContext.Current;
            if (context == null || string.IsNullOrEmpty(context.Request.UserHostAddress))
                return "";
            return context.Request.UserHostAddress;
        }
    }
}
