using System;

namespace Gift.Model
{
    /// <summary>
    /// 礼品卡（表 DB_Card）
    /// </summary>
    public class CardModel
    {
        /// <summary>
        /// 礼品卡状态，即 DB_Card.states
        /// </summary>
        public enum Status
        {
            生产 = 0,
            普通开卡 = 1,
            已兑换 = 2,
            已失效 = 3,
            会员卡开卡 = 5
        }
    }
}
