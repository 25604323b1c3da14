namespace Models
{
    /// <summary>
    /// 商品评分实体类
    /// </summary>
    public class CommodityScore
    {
        public int User { get; set; }
        public int Goods { get; set; }
        public int Scores { get; set; }
    }
}
