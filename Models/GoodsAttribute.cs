namespace Models
{
    /// <summary>
    /// 商品属性值实体类
    /// </summary>
    public class GoodsAttribute
    {
        public int Id { get; set; }
        public int Goods { get; set; }
        public int Attributes { get; set; }
        public string AttributeValue { get; set; }
        public string InputValue { get; set; }
    }
}
