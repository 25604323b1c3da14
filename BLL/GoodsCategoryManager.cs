using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 商品类别实例业务类
    /// </summary>
    public class GoodsCategoryManager
    {
        /// <summary>
        /// 依据商品获取商品类别
        /// </summary>
        /// <param name="goods">商品</param>
        /// <returns>商品类别实例</returns>
        public DataTable GetGoodsCategoryByGoods(int goods)
        {
            // Keyed by goods id. This class has add and delete, but no modify.
            return new GoodsCategoryService().GetGoodsCategoryByGoods(goods);
        }

        /// <summary>
        /// 添加商品类别实例
        /// </summary>
        /// <param name="goodsCategory">商品类别实例</param>
        /// <returns>bool值</returns>
        public bool AddGoodsCategory(GoodsCategory goodsCategory)
        {
            return new GoodsCategoryService().AddGoodsCategory(goodsCategory);
        }

        /// <summary>
        /// 删除商品类别实例
        /// </summary>
        /// <param name="id">商品类别实例编号</param>
        /// <returns>bool值</returns>
        public bool DeleteGoodsCategory(int id)
        {
            // Deletes one link by its own id, not by goods id.
            return new GoodsCategoryService().DeleteGoodsCategory(id);
        }
    }
}
