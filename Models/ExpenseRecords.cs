namespace Models
{
    /// <summary>
    /// 消费记录实体类
    /// </summary>
    public class ExpenseRecords
    {
        public int ExpenseUser { get; set; }
        public int ExpenseType { get; set; }
        public decimal ExpenseMoney { get; set; }
        public string OrderNo { get; set; }
        public string ExpenseRemark { get; set; }
    }
}
