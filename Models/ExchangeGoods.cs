namespace Models
{
    /// <summary>
    /// 促销换购商品实体类
    /// </summary>
    public class ExchangeGoods
    {
        public int GoodsPromotion { get; set; }
        public int GoodsEntitys { get; set; }
    }
}
