namespace Models
{
    /// <summary>
    /// 规格值实体类
    /// </summary>
    public class SpecificationsValue
    {
        public int Id { get; set; }
        public int Specifications { get; set; }
        public string SpecificationsValueName { get; set; }
        public string SpecificationsValueImage { get; set; }
    }
}
