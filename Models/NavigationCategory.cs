namespace Models
{
    /// <summary>
    /// 导航分类实体类
    /// </summary>
    public class NavigationCategory
    {
        public int Category { get; set; }
        public int NavigationType { get; set; }
        public string LanguageVersion { get; set; }
    }
}
