namespace Models
{
    /// <summary>
    /// 品牌实体类
    /// </summary>
    public class Brand
    {
        public int Id { get; set; }
        public string BrandName { get; set; }
        public string BrandLogo { get; set; }
        public string BrandDescription { get; set; }
        public string BrandUrl { get; set; }
        public int SortOrder { get; set; }
        public string LanguageVersion { get; set; }
    }
}
