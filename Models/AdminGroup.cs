namespace Models
{
    /// <summary>
    /// 管理员组实体类
    /// </summary>
    public class AdminGroup
    {
        public int Id { get; set; }
        public string GroupName { get; set; }
        public int IsSupplier { get; set; }
        public string Remark { get; set; }
    }
}
