using System;

namespace Gift.Model
{
    /// <summary>
    /// 购物车实体类（表 DB_Car）
    /// </summary>
    [Serializable]
    public class dbCar
    {
    }
}
