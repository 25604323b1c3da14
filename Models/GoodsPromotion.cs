using System;

namespace Models
{
    /// <summary>
    /// 商品促销实体类
    /// </summary>
    public class GoodsPromotion
    {
        public int Id { get; set; }
        public string PromotionTitle { get; set; }
        public int PromotionType { get; set; }
        public decimal LimitAmount { get; set; }
        public decimal FloorAmount { get; set; }
        public decimal Discount { get; set; }
        public decimal PreferentialAmount { get; set; }
        public string Gift { get; set; }
        public int PresentedIntegral { get; set; }
        public int IsOverlap { get; set; }
        public decimal DollarAmount { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int SortOrder { get; set; }
        public string LanguageVersion { get; set; }
    }
}
