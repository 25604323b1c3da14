namespace Models
{
    /// <summary>
    /// 草稿箱实体类
    /// </summary>
    public class DraftBox
    {
        public string Sender { get; set; }
        public string Addressee { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string LanguageVersion { get; set; }
    }
}
