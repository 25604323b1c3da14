namespace Models
{
    /// <summary>
    /// 团购购物车实体类
    /// </summary>
    public class GroupBuyShoppingCart
    {
        public string User { get; set; }
        public int UserType { get; set; }
        public int GroupBuy { get; set; }
        public int Amount { get; set; }
    }
}
