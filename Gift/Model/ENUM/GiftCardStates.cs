using System;

namespace Gift.Model.ENUM
{
    /// <summary>
    /// 礼品卡状态，即 DB_Card.states（5 为会员卡开卡，同 Open）
    /// </summary>
    public enum GiftCardStates
    {
        Create = 0,
        Open = 1,
        Used = 2,
        StopUsing = 3,
        Prepare = 4
    }
}
