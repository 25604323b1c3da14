using System;

namespace Models
{
    /// <summary>
    /// 会员实体类
    /// </summary>
    [Serializable]
    public class User
    {
        public int Id { get; set; }
        public int RankId { get; set; }
        public string RankName { get; set; }
        public string UserName { get; set; }
        public string UserPwd { get; set; }
        public string Email { get; set; }
        public string RegisterIP { get; set; }
        public decimal Money { get; set; }
        public int PayPoints { get; set; }
        public int State { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }
        public string NickName { get; set; }
        public int Sex { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Mobile { get; set; }
        public string Address { get; set; }
        public string Qq { get; set; }
        public string Msn { get; set; }
        public string Wangwang { get; set; }
        public DateTime LastLoginTime { get; set; }
        public string LastLoginIP { get; set; }
        public string LanguageVersion { get; set; }
    }
}
