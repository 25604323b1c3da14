using System;

namespace Gift.Model
{
    /// <summary>
    /// 订单实体类（表 DB_Order）
    /// </summary>
    [Serializable]
    public class dbOrder
    {
        public int orderid { get; set; }
        public string ordercode { get; set; }
        public int pay { get; set; }
        public int states { get; set; }
        public string cname { get; set; }
        public string cname1 { get; set; }
        public string tel1 { get; set; }
        public string phone1 { get; set; }
        public string post1 { get; set; }
        public string address1 { get; set; }
        public string content { get; set; }
        public DateTime Senddate { get; set; }
        public DateTime ordertime { get; set; }
        public int languages { get; set; }
        public decimal cardprice { get; set; }
        public string totalprice { get; set; }
    }
}
