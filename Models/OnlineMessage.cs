namespace Models
{
    /// <summary>
    /// 在线留言实体类
    /// </summary>
    public class OnlineMessage
    {
        public int Id { get; set; }
        public string MessageUser { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Contact { get; set; }
        public string MessageIP { get; set; }
        public int IsShow { get; set; }
        public string LanguageVersion { get; set; }
    }
}
