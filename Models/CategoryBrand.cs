namespace Models
{
    /// <summary>
    /// 分类关联品牌实体类
    /// </summary>
    public class CategoryBrand
    {
        public int Category { get; set; }
        public int Brand { get; set; }
    }
}
