namespace Models
{
    /// <summary>
    /// 订单实体类
    /// </summary>
    public class Order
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
        public string OrderRemark { get; set; }
        public decimal GoodsTotal { get; set; }
        public decimal OrderTotal { get; set; }
        public string DeliveryWay { get; set; }
        public decimal DeliveryMoney { get; set; }
        public string Payment { get; set; }
        public string PayBank { get; set; }
        public int PresentedIntegra { get; set; }
        public string LanguageVersion { get; set; }
    }
}
