using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 商品评价实例业务类
    /// </summary>
    public class CommodityScoreManager
    {
        /// <summary>
        /// 依据商品获取评价实例
        /// </summary>
        /// <param name="goods">商品</param>
        /// <returns>评价实例</returns>
        public DataTable GetCommodityScoreByGoods(int goods)
        {
            // Scores are read by goods id only. This class offers read and add, with no modify or
            // delete.
            return new CommodityScoreService().GetCommodityScoreByGoods(goods);
        }

        /// <summary>
        /// 添加商品评价实例
        /// </summary>
        /// <param name="commodityScore">评价实例</param>
        /// <returns>bool值</returns>
        public bool AddCommodityScore(CommodityScore commodityScore)
        {
            return new CommodityScoreService().AddCommodityScore(commodityScore);
        }
    }
}
