namespace Models
{
    /// <summary>
    /// 积分兑换订单实体类
    /// </summary>
    public class PointsForOrder
    {
        public int Id { get; set; }
        public string OrderNo { get; set; }
        public int OrderUser { get; set; }
        public int OrderStatus { get; set; }
        public int DeliveryStatus { get; set; }
        public int PayStatus { get; set; }
        public string Consignee { get; set; }
        public string Region { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }
        public string Telephone { get; set; }
        public string Mobile { get; set; }
        public string Postscript { get; set; }
        public int OrderIntegral { get; set; }
        public int GoodsEntitys { get; set; }
        public int Amount { get; set; }
        public string LanguageVersion { get; set; }
    }
}
