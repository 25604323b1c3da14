using System;

namespace Models
{
    /// <summary>
    /// 招聘职位实体类
    /// </summary>
    public class Recruitment
    {
        public int Id { get; set; }
        public string JobTitle { get; set; }
        public string WorkAddress { get; set; }
        public int RecruitmentCount { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Skill { get; set; }
        public int IsShow { get; set; }
        public string LanguageVersion { get; set; }
    }
}
