namespace Models
{
    /// <summary>
    /// 订单满额折扣实体类
    /// </summary>
    public class Discount
    {
        public int Id { get; set; }
        public decimal CapAmount { get; set; }
        public decimal FloorAmount { get; set; }
        public int ConditionsType { get; set; }
        public decimal DiscountPercentage { get; set; }
    }
}
