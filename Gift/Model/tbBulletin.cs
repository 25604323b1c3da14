using System;

namespace Gift.Model
{
    /// <summary>
    /// 网站公告实体类（表 tbBulletin）
    /// </summary>
    [Serializable]
    public class tbBulletin
    {
        public string Bulletin { get; set; }
    }
}
