using Models;
using DAL;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 规格实例业务类
    /// </summary>
    public class SpecificationsManager
    {

        /// <summary>
        /// 依据订单商品规格标识获取规格名称
        /// </summary>
        /// <param name="goodsEntitys">订单商品规格标识</param>
        /// <returns>规格名称数据</returns>
        public DataTable GetSpecificationsNameByGoodsEntitys(int goodsEntitys)
        {
            // Keyed by goods entity id, not specification id.
            return new SpecificationsService().GetSpecificationsNameByGoodsEntitys(goodsEntitys);
        }


        /// <summary>
        /// 依据语言版本获取规格实例
        /// </summary>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>规格实例</returns>
        public DataTable GetSpecificationsByLanguageVersion(string languageVersion)
        {
            // Filters by language only. A new SpecificationsService is made on every call.
            return new SpecificationsService().GetSpecificationsByLanguageVersion(languageVersion);
        }


        /// <summary>
        /// 依据编号获取规格实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>规格实例</returns>
        public DataTable GetSpecificationsById(int id)
        {
            return new SpecificationsService().GetSpecificationsById(id);
        }

        /// <summary>
        /// 添加规格
        /// </summary>
        /// <param name="Specifications">规格实例</param>
        /// <returns>新添加的编号</returns>
        public int AddSpecifications(Specifications specifications)
        {
            // Returns the service's int rather than a bool.
            return new SpecificationsService().AddSpecifications(specifications);
        }

        /// <summary>
        /// 修改规格
        /// </summary>
        /// <param name="Specifications">规格实例</param>
        /// <returns>bool值</returns>
        public bool ModifySpecifications(Specifications specifications)
        {
            return new SpecificationsService().ModifySpecifications(specifications);
        }

        /// <summary>
        /// 删除规格
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteSpecifications(int id)
        {
            // Deletes by specification id. The bool passes through unchanged.
            return new SpecificationsService().DeleteSpecifications(id);
        }
    }
}
