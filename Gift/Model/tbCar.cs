using System;

namespace Gift.Model
{
    /// <summary>
    /// 后台订单的临时购物单实体类（表 tbCar）
    /// </summary>
    [Serializable]
    public class tbCar
    {
        public string OrderCode { get; set; }
        public int ProductId { get; set; }
        public int ProdNumber { get; set; }
        public decimal ProdPrice { get; set; }
        public DateTime UpdateDate { get; set; }
    }
}
