using System;
using System.Text;
using System.Web;
using com.paypal.sdk.util;

namespace Web.Old_App_Code
{
    /// <summary>
    /// PayPal接口工具
    /// </summary>
    public class Util
    {
        /// <summary>
        /// 把PayPal接口的应答参数生成HTML表格
        /// </summary>
        /// <param name="decoder">应答参数</param>
        /// <param name="title">标题</param>
        /// <param name="subtitle">副标题</param>
        /// <returns>HTML</returns>
        public static string BuildResponse(NVPCodec decoder, string title, string subtitle)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<h3>" + HttpUtility.HtmlEncode(title) + "</h3>");
            sb.AppendLine("<h4>" + HttpUtility.HtmlEncode(subtitle) + "</h4>");
            sb.AppendLine("<table>");
            foreach (string key in decoder.AllKeys)
            {
                sb.AppendLine("<tr><td>" + HttpUtility.HtmlEncode(key) + "：</td><td>" + HttpUtility.HtmlEncode(decoder[key]) + "</td></tr>");
            }
            sb.AppendLine("</table>");
            return sb.ToString();
        }
    }
}
