namespace Models
{
    /// <summary>
    /// 积分兑换商品实体类
    /// </summary>
    public class PointsFor
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public int ExchangePoints { get; set; }
        public int IfGift { get; set; }
        public string Descript { get; set; }
        public string LanguageVersion { get; set; }
    }
}
