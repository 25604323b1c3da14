using System;

namespace Gift.Model
{
    /// <summary>
    /// 商品实体类（表 DB_Shoppro），Shoppro.GetModel 所返回
    /// </summary>
    [Serializable]
    public class dbShoppro
    {
        public bool proisnew2 { get; set; }
        public bool proisnew3 { get; set; }
        public bool proisnew4 { get; set; }
        public int ProfessionAreaTypeId { get; set; }
    }
}
