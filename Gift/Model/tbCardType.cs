using System;

namespace Gift.Model
{
    /// <summary>
    /// 礼品卡类别实体类（表 tbCardType）
    /// </summary>
    [Serializable]
    public class tbCardType
    {
        public int CardTypeId { get; set; }
        public string Name { get; set; }
        public int ProfessionAreaTypeId { get; set; }
    }
}
