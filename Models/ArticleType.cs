namespace Models
{
    /// <summary>
    /// 文章类型实体类
    /// </summary>
    public class ArticleType
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string TypeName { get; set; }
        public int SortOrder { get; set; }
        public string Keywords { get; set; }
        public string Description { get; set; }
        public int IsShow { get; set; }
        public string LanguageVersion { get; set; }
    }
}
