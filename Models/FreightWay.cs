namespace Models
{
    /// <summary>
    /// 运费方式实体类
    /// </summary>
    public class FreightWay
    {
        public int Id { get; set; }
        public int FreightTemplate { get; set; }
        public int DeliveryWay { get; set; }
        public string Region { get; set; }
        public decimal DefaultFreight { get; set; }
        public decimal IncreasedFreight { get; set; }
        public string LanguageVersion { get; set; }
    }
}
