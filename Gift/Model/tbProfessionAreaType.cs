using System;

namespace Gift.Model
{
    /// <summary>
    /// 专区实体类（表 tbProfessionAreaType）
    /// </summary>
    [Serializable]
    public class tbProfessionAreaType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
