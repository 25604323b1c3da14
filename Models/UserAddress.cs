namespace Models
{
    /// <summary>
    /// 会员收货地址实体类
    /// </summary>
    public class UserAddress
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Consignee { get; set; }
        public string Region { get; set; }
        public string Address { get; set; }
        public string Zipcode { get; set; }
        public string Telephone { get; set; }
        public string Mobile { get; set; }
        public int IsDefault { get; set; }
    }
}
