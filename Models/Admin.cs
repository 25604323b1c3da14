using System;

namespace Models
{
    /// <summary>
    /// 管理员实体类
    /// </summary>
    [Serializable]
    public class Admin
    {
        public int Id { get; set; }
        public int GroupId { get; set; }
        public string UserName { get; set; }
        public string UserPwd { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string Depart { get; set; }
        public string RegisterIP { get; set; }
        public int State { get; set; }
        public string LastLoginIP { get; set; }
    }
}
