namespace Models
{
    /// <summary>
    /// 运费模板实体类
    /// </summary>
    public class FreightTemplate
    {
        public int Id { get; set; }
        public string FreightTemplateName { get; set; }
        public string FreightThat { get; set; }
        public string LanguageVersion { get; set; }
    }
}
