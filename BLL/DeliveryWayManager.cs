using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    ///配送方式实例业务类
    /// </summary>
    public class DeliveryWayManager
    {
        /// <summary>
        /// 依据语言版本获取配送方式实例
        /// </summary>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>配送方式实例</returns>
        public DataTable GetDeliveryWayByLanguageVersion(string languageVersion)
        {
            // Filters by language only. A new DeliveryWayService is created on every call.
            return new DeliveryWayService().GetDeliveryWayByLanguageVersion(languageVersion);
        }

        /// <summary>
        /// 依据编号获取配送方式实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>配送方式实例</returns>
        public DataTable GetDeliveryWayById(int id)
        {
            // Looks up by int id and returns the table as the service builds it.
            return new DeliveryWayService().GetDeliveryWayById(id);
        }

        /// <summary>
        /// 添加配送方式实例
        /// </summary>
        /// <param name="deliveryWay">配送方式实例</param>
        /// <returns>bool值</returns>
        public bool AddDeliveryWay(DeliveryWay deliveryWay)
        {
            return new DeliveryWayService().AddDeliveryWay(deliveryWay);
        }

        /// <summary>
        /// 修改配送方式实例
        /// </summary>
        /// <param name="deliveryWay">配送方式实例</param>
        /// <returns>bool值</returns>
        public bool ModifyDeliveryWay(DeliveryWay deliveryWay)
        {
            return new DeliveryWayService().ModifyDeliveryWay(deliveryWay);
        }

        /// <summary>
        /// 删除配送方式实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteDeliveryWay(int id)
        {
            // Deletes by int id. There is no catch here, so service exceptions reach the caller.
            return new DeliveryWayService().DeleteDeliveryWay(id);
        }
    }
}
