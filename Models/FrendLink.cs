namespace Models
{
    /// <summary>
    /// 友情链接实体类
    /// </summary>
    public class FrendLink
    {
        public int Id { get; set; }
        public string LinkName { get; set; }
        public string LinkUrl { get; set; }
        public string LinkLogo { get; set; }
        public int SortOrder { get; set; }
        public string LanguageVersion { get; set; }
    }
}
