namespace Models
{
    /// <summary>
    /// 在线客服实体类
    /// </summary>
    public class CustomerService
    {
        public int Id { get; set; }
        public int CustomerServiceType { get; set; }
        public string CustomerServiceNo { get; set; }
        public string Title { get; set; }
        public string LanguageVersion { get; set; }
    }
}
