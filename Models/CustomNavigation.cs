namespace Models
{
    /// <summary>
    /// 自定义导航实体类
    /// </summary>
    public class CustomNavigation
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public int SortOrder { get; set; }
        public string LanguageVersion { get; set; }
    }
}
