namespace Models
{
    /// <summary>
    /// 地区实体类
    /// </summary>
    public class Region
    {
        public int Id { get; set; }
        public int ParentRegion { get; set; }
        public string RegionName { get; set; }
        public string LanguageVersion { get; set; }
    }
}
