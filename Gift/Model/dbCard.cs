using System;

namespace Gift.Model
{
    /// <summary>
    /// 礼品卡实体类（表 DB_Card）
    /// </summary>
    [Serializable]
    public class dbCard
    {
        public int cardid { get; set; }
        public string cardcode { get; set; }
        public string cardpas { get; set; }
        public decimal cardprice { get; set; }
        public int cardtypeId { get; set; }
        public string CardTypeName { get; set; }
        public int companyId { get; set; }
        public int states { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime endtime { get; set; }
        public DateTime lasttime { get; set; }
    }
}
