namespace Models
{
    /// <summary>
    /// 商品货品实体类
    /// </summary>
    public class GoodsEntitys
    {
        public int Id { get; set; }
        public int Goods { get; set; }
        public string BarCode { get; set; }
        public string GoodsArtno { get; set; }
        public decimal GoodsWeight { get; set; }
        public string WeightUnit { get; set; }
        public decimal MarketPrice { get; set; }
        public decimal SalePrice { get; set; }
        public decimal CostPrice { get; set; }
        public int Integral { get; set; }
        public int GiveIntegral { get; set; }
        public int Inventory { get; set; }
    }
}
