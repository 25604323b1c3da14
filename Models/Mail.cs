namespace Models
{
    /// <summary>
    /// 邮件服务器设置实体类
    /// </summary>
    public class Mail
    {
        public int Id { get; set; }
        public string FromAddress { get; set; }
        public string FromName { get; set; }
        public string MailDomain { get; set; }
        public string MailDomainPort { get; set; }
        public string MailServerUserName { get; set; }
        public string MailServerPassWord { get; set; }
        public int IsEnabled { get; set; }
    }
}
