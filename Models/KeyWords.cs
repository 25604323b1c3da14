namespace Models
{
    /// <summary>
    /// 热门关键词实体类
    /// </summary>
    public class KeyWords
    {
        public int Id { get; set; }
        public string KeyWord { get; set; }
        public int ClickCount { get; set; }
        public int IsShow { get; set; }
        public string LanguageVersion { get; set; }
    }
}
