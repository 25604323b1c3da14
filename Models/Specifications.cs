namespace Models
{
    /// <summary>
    /// 规格实体类
    /// </summary>
    public class Specifications
    {
        public int Id { get; set; }
        public string SpecificationsName { get; set; }
        public int SpecificationsType { get; set; }
        public int ShowType { get; set; }
        public string Remark { get; set; }
        public string LanguageVersion { get; set; }
    }
}
