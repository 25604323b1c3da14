/*
 * Links promotions to goods by handing each lookup, insert and removal to ExchangeGoodsService
 * through a fresh instance per call; nothing is cached between calls.
 */
using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 促销商品关联实例业务类
    /// </summary>
    public class ExchangeGoodsManager
    {
        /// <summary>
        /// 依据促销获取促销商品关联实例
        /// </summary>
        /// <param name="goodsPromotion">促销</param>
        /// <returns>促销商品关联实例</returns>
        public DataTable GetExchangeGoodsByGoodsPromotion(int goodsPromotion)
        {
            return new ExchangeGoodsService().GetExchangeGoodsByGoodsPromotion(goodsPromotion);
        }

        /// <summary>
        /// 添加促销商品关联实例
        /// </summary>
        /// <param name="exchangeGoods">促销商品关联实例</param>
        /// <returns>bool值</returns>
        public bool AddExchangeGoods(ExchangeGoods exchangeGoods)
        {
            return new ExchangeGoodsService().AddExchangeGoods(exchangeGoods);
        }

        /// <summary>
        /// 删除促销商品关联实例
        /// </summary>
        /// <param name="exchangeGoods">促销商品关联实例</param>
        /// <returns>bool值</returns>
        public bool DeleteExchangeGoods(ExchangeGoods exchangeGoods)
        {
            // Removal takes the whole link instance instead of an id. This layer reads none of its
            // fields, so the service decides which values identify the rows.
            return new ExchangeGoodsService().DeleteExchangeGoods(exchangeGoods);
        }
    }
}
