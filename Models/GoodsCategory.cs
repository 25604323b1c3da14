namespace Models
{
    /// <summary>
    /// 商品所属分类实体类
    /// </summary>
    public class GoodsCategory
    {
        public int Goods { get; set; }
        public int Category { get; set; }
    }
}
