namespace Models
{
    /// <summary>
    /// 其他设置实体类
    /// </summary>
    public class OtherSettings
    {
        public string CurrencyName { get; set; }
        public string MonetaryLogo { get; set; }
        public string CurrencySymbol { get; set; }
        public string MonetaryUnit { get; set; }
        public int GoodsPricePreciseDecimal { get; set; }
        public int GoodsPricePreciseWay { get; set; }
        public int OrderAmountPreciseDecimal { get; set; }
        public int OrderAmountPreciseWay { get; set; }
        public int GoodsInventoryAlarmNumber { get; set; }
    }
}
