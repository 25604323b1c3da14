namespace Models
{
    /// <summary>
    /// 管理员组权限实体类
    /// </summary>
    public class GroupPower
    {
        public int AdminGroup { get; set; }
        public int Menu { get; set; }
    }
}
