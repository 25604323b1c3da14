namespace Models
{
    /// <summary>
    /// 货品规格实体类
    /// </summary>
    public class GoodsEntitysSpecifications
    {
        public int GoodsEntitys { get; set; }
        public int Specifications { get; set; }
        public int SpecificationsValue { get; set; }
    }
}
