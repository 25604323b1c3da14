using System;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Web.Old_App_Code
{
    /// <summary>
    /// 发送邮件（经邮件服务器设置中的SMTP服务器）
    /// </summary>
    public class SendMailMessage
    {
        /// <summary>
        /// 邮件标题
        /// </summary>
        public string subject;
        /// <summary>
        /// 邮件内容
        /// </summary>
        public string body;
        /// <summary>
        /// 内容是否为HTML
        /// </summary>
        public bool html;
        /// <summary>
        /// 发送源地址
        /// </summary>
        public string from;
        /// <summary>
        /// 发送人名称
        /// </summary>
        public string fromName;
        /// <summary>
        /// 服务器邮件域（SMTP服务器）
        /// </summary>
        public string mailDomain;
        /// <summary>
        /// 服务器邮件域端口
        /// </summary>
        public int mailDomainPort;
        /// <summary>
        /// 验证登录邮件服务器用户名
        /// </summary>
        public string mailServerUserName;
        /// <summary>
        /// 验证登录邮件服务器密码
        /// </summary>
        public string mailServerPassWord;
        /// <summary>
        /// 发送目的地址（多个地址以逗号分隔）
        /// </summary>
        public string mailTo;

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <returns>是否发送成功</returns>
        public bool RuleSend()
        {
            try
            {
                using (MailMessage message = new MailMessage())
                using (SmtpClient client = new SmtpClient(mailDomain, mailDomainPort))
                {
                    message.From = new MailAddress(from, fromName, Encoding.UTF8);
                    message.To.Add(mailTo);
                    message.Subject = subject;
                    message.SubjectEncoding = Encoding.UTF8;
                    message.Body = body;
                    message.BodyEncoding = Encoding.UTF8;
                    message.IsBodyHtml = html;
                    if (!string.IsNullOrEmpty(mailServerUserName))
                        client.Credentials = new NetworkCredential(mailServerUserName, mailServerPassWord);
                    client.Send(message);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
