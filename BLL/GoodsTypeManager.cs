using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 商品类型实例业务类
    /// </summary>
    public class GoodsTypeManager
    {
        /// <summary>
        /// 依据语言版本获取商品类型实例
        /// </summary>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>商品类型实例</returns>
        public DataTable GetGoodsTypeByLanguageVersion(string languageVersion)
        {
            // Filters by language only. A new GoodsTypeService is made on every call.
            return new GoodsTypeService().GetGoodsTypeByLanguageVersion(languageVersion);
        }

        /// <summary>
        /// 依据编号获取商品类型实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>商品类型实例</returns>
        public DataTable GetGoodsTypeById(int id)
        {
           // Looks up by int id and returns the service's table unchanged.
           return new GoodsTypeService().GetGoodsTypeById(id);
        }

        /// <summary>
        /// 添加商品类型实例
        /// </summary>
        /// <param name="goodsType">商品类型实例</param>
        /// <returns>bool值</returns>
        public bool AddGoodsType(GoodsType goodsType)
        {
            return new GoodsTypeService().AddGoodsType(goodsType);
        }

        /// <summary>
        /// 修改商品类型实例
        /// </summary>
        /// <param name="goodsType">商品类型实例</param>
        /// <returns>bool值</returns>
        public bool ModifyGoodsType(GoodsType goodsType)
        {
            return new GoodsTypeService().ModifyGoodsType(goodsType);
        }

        /// <summary>
        /// 删除商品类型实例
        /// </summary>
        /// <param name="id">商品类型实例编号</param>
        /// <returns>bool值</returns>
        public bool DeleteGoodsType(int id)
        {
            // Deletes by int id. There is no catch, so service exceptions reach the caller.
            return new GoodsTypeService().DeleteGoodsType(id);
        }
    }
}
