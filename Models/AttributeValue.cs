namespace Models
{
    /// <summary>
    /// 属性可选值实体类
    /// </summary>
    public class AttributeValue
    {
        public int Id { get; set; }
        public int Attribute { get; set; }
        public string Value { get; set; }
    }
}
