namespace Models
{
    /// <summary>
    /// 配送方式实体类
    /// </summary>
    public class DeliveryWay
    {
        public int Id { get; set; }
        public string DeliveryWayName { get; set; }
        public int DefaultLogisticsCompany { get; set; }
        public int SortOrder { get; set; }
        public string Introduce { get; set; }
        public string LanguageVersion { get; set; }
    }
}
