namespace Models
{
    /// <summary>
    /// 分页查询参数实体类
    /// </summary>
    public class PageList
    {
        public string TblName { get; set; }
        public string StrGetFields { get; set; }
        public string FldName { get; set; }
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        public int DoCount { get; set; }
        public int OrderType { get; set; }
        public string StrWhere { get; set; }
    }
}
