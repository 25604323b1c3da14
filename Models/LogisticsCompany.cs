namespace Models
{
    /// <summary>
    /// 物流公司实体类
    /// </summary>
    public class LogisticsCompany
    {
        public int Id { get; set; }
        public string LogisticsCompanyName { get; set; }
        public string LogisticsCompanyUrl { get; set; }
        public int SortOrder { get; set; }
        public string LanguageVersion { get; set; }
    }
}
