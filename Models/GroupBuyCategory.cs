namespace Models
{
    /// <summary>
    /// 团购分类实体类
    /// </summary>
    public class GroupBuyCategory
    {
        public int Id { get; set; }
        public string CategoryName { get; set; }
        public int SortOrder { get; set; }
        public int IsShow { get; set; }
        public string Keywords { get; set; }
        public string Description { get; set; }
        public string LanguageVersion { get; set; }
    }
}
