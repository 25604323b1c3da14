using System;

namespace Gift.Model
{
    /// <summary>
    /// 订单投诉实体类（表 tbOrderCompain）
    /// </summary>
    [Serializable]
    public class tbOrderCompain
    {
        public string OrderCode { get; set; }
        public int CompainId { get; set; }
        public string Content { get; set; }
        public DateTime AddDate { get; set; }
        public string Process { get; set; }
        public DateTime ProcessDate { get; set; }
    }
}
