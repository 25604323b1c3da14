using System;

namespace Gift.Model
{
    /// <summary>
    /// 前台登录的礼品卡（存于 Session）
    /// </summary>
    [Serializable]
    public class UserCard
    {
        public string UserCardId { get; set; }
        public string UserCardCode { get; set; }
        public string UserCardPassword { get; set; }
        public string UserCardPrice { get; set; }
        public string UserCardTypeId { get; set; }
    }
}
