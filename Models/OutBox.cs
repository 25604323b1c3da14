namespace Models
{
    /// <summary>
    /// 发件箱实体类
    /// </summary>
    public class OutBox
    {
        public string Sender { get; set; }
        public string Addressee { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string LanguageVersion { get; set; }
    }
}
