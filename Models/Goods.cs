namespace Models
{
    /// <summary>
    /// 商品实体类
    /// </summary>
    public class Goods
    {
        public int Id { get; set; }
        public string GoodsName { get; set; }
        public string GoodsNo { get; set; }
        public string CategoryId { get; set; }
        public int Brand { get; set; }
        public int GoodsType { get; set; }
        public int FreightTemplate { get; set; }
        public string Origin { get; set; }
        public string Keywords { get; set; }
        public string Description { get; set; }
        public string GoodsRemark { get; set; }
        public int IsShelves { get; set; }
        public int IsBest { get; set; }
        public int IsNew { get; set; }
        public int IsTopSelling { get; set; }
        public int IsPromote { get; set; }
        public int IsFromFreight { get; set; }
        public int IsUserDiscount { get; set; }
        public int IsDiscount { get; set; }
        public int IsTotalReduce { get; set; }
        public int IsGifts { get; set; }
        public int IsSendIntegral { get; set; }
        public int IsOrderFromFreight { get; set; }
        public int Creator { get; set; }
        public string LanguageVersion { get; set; }
    }
}
