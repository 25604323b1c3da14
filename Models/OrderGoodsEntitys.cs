namespace Models
{
    /// <summary>
    /// 订单商品实体类
    /// </summary>
    public class OrderGoodsEntitys
    {
        public string OrderNo { get; set; }
        public int GoodsEntitys { get; set; }
        public decimal Price { get; set; }
        public int Amount { get; set; }
    }
}
