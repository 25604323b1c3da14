namespace Models
{
    /// <summary>
    /// 商品分类实体类
    /// </summary>
    public class Category
    {
        public string Id { get; set; }
        public int CategoryIdentity { get; set; }
        public string ParentId { get; set; }
        public string CategoryName { get; set; }
        public int SortOrder { get; set; }
        public string Keywords { get; set; }
        public string Description { get; set; }
        public int IsShow { get; set; }
        public string LanguageVersion { get; set; }
    }
}
