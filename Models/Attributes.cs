namespace Models
{
    /// <summary>
    /// 商品类型属性实体类
    /// </summary>
    public class Attributes
    {
        public int Id { get; set; }
        public int GoodsTypeId { get; set; }
        public string AttributeName { get; set; }
        public int AttributeInputType { get; set; }
        public int SortOrder { get; set; }
        public int IsRequired { get; set; }
        public int State { get; set; }
        public string LanguageVersion { get; set; }
    }
}
