namespace Models
{
    /// <summary>
    /// 文章实体类
    /// </summary>
    public class Article
    {
        public int Id { get; set; }
        public int TypeIdentity { get; set; }
        public string ArticleTilte { get; set; }
        public string Author { get; set; }
        public string ArticleContent { get; set; }
        public string Keywords { get; set; }
        public string Description { get; set; }
        public int IsShow { get; set; }
        public string LanguageVersion { get; set; }
    }
}
