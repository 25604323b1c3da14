namespace Models
{
    /// <summary>
    /// 购物车实体类
    /// </summary>
    public class ShoppingCart
    {
        public string User { get; set; }
        public int UserType { get; set; }
        public int GoodsEntitys { get; set; }
        public int Amount { get; set; }
    }
}
