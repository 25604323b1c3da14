using System;

namespace Gift.Model
{
    /// <summary>
    /// 管理员实体类（表 DB_Adminlogin），AdminPwd 为 MD5
    /// </summary>
    [Serializable]
    public class DB_adminlogin
    {
        public int AdminId { get; set; }
        public string AdminUser { get; set; }
        public string AdminPwd { get; set; }
    }
}
