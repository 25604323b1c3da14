namespace Models
{
    /// <summary>
    /// 团购订单明细实体类
    /// </summary>
    public class GroupBuyOrderDetail
    {
        public string OrderNo { get; set; }
        public int GroupBuy { get; set; }
        public decimal Price { get; set; }
        public int Amount { get; set; }
    }
}
