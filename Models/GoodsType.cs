namespace Models
{
    /// <summary>
    /// 商品类型实体类
    /// </summary>
    public class GoodsType
    {
        public int Id { get; set; }
        public string TypeName { get; set; }
        public string LanguageVersion { get; set; }
    }
}
