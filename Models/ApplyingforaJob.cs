namespace Models
{
    /// <summary>
    /// 应聘信息实体类
    /// </summary>
    public class ApplyingforaJob
    {
        public int RecruitmentId { get; set; }
        public string Name { get; set; }
        public int Age { get; set; }
        public int Sex { get; set; }
        public string Account { get; set; }
        public string Degree { get; set; }
        public string Professiona { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
        public string WorkExperience { get; set; }
        public string Remark { get; set; }
        public string LanguageVersion { get; set; }
    }
}
