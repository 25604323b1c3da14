using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 前台商品属性实例业务类
    /// </summary>
    public class GoodsAttributeManager
    {
        /// <summary>
        /// 依据商品获取前台降序N项商品属性实例
        /// </summary>
        /// <param name="goods">商品</param>
        /// <param name="top">降序N项</param>
        /// <returns>商品属性实例</returns>
        public DataTable FrontDeskGetGoodsAttributeByGoodAndTop(int goods, int top)
        {
            // top is passed on unchanged with no check for zero or negative. Any ordering is
            // applied by the service.
            return new GoodsAttributeService().FrontDeskGetGoodsAttributeByGoodAndTop(goods, top);
        }

        /// <summary>
        /// 依据商品获取商品属性实例
        /// </summary>
        /// <param name="goods">商品</param>
        /// <returns>商品属性实例</returns>
        public DataTable GetGoodsAttributeByGood(int goods)
        {
            // Same goods key as the front-desk lookup above, but with no top limit.
            return new GoodsAttributeService().GetGoodsAttributeByGood(goods);
        }

        /// <summary>
        /// 添加商品属性实例
        /// </summary>
        /// <param name="GoodsAttribute">商品属性实例</param>
        /// <returns>bool值</returns>
        public bool AddGoodsAttribute(GoodsAttribute goodsAttribute)
        {
            return new GoodsAttributeService().AddGoodsAttribute(goodsAttribute);
        }

        /// <summary>
        /// 修改商品属性
        /// </summary>
        /// <param name="GoodsAttribute">商品属性实例</param>
        /// <returns>bool值</returns>
        public bool ModifyGoodsAttribute(GoodsAttribute goodsAttribute)
        {
            return new GoodsAttributeService().ModifyGoodsAttribute(goodsAttribute);
        }

        /// <summary>
        /// 依据编号删除商品属性
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteGoodsAttribute(int id)
        {
            // Deletes one attribute row by its own id.
            return new GoodsAttributeService().DeleteGoodsAttribute(id);
        }

        /// <summary>
        /// 依据商品删除商品属性
        /// </summary>
        /// <param name="goods">商品</param>
        /// <returns>bool值</returns>
        public bool DeleteGoodsAttributeByGoods(int goods)
        {
            // Deletes by goods id rather than attribute id, unlike the method above. Both take an
            // int, so calling the wrong one compiles.
            return new GoodsAttributeService().DeleteGoodsAttributeByGoods(goods);
        }
    }
}
