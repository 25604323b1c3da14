using System;

namespace Models
{
    /// <summary>
    /// 团购实体类
    /// </summary>
    public class GroupBuy
    {
        public int Id { get; set; }
        public int GroupBuyCategory { get; set; }
        public string GroupBuyName { get; set; }
        public string GroupBuySummarized { get; set; }
        public decimal CostPrice { get; set; }
        public decimal OriginalPrice { get; set; }
        public decimal PresentPrice { get; set; }
        public int Inventory { get; set; }
        public int GroupBuyNumber { get; set; }
        public int IsShelves { get; set; }
        public string Pictures { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int FreightTemplate { get; set; }
        public int IsFromFreight { get; set; }
        public int Is7DayRefund { get; set; }
        public int IsExpiredRefund { get; set; }
        public string Keywords { get; set; }
        public string Description { get; set; }
        public string Remark { get; set; }
        public int SortOrder { get; set; }
        public int Creator { get; set; }
        public string LanguageVersion { get; set; }
    }
}
