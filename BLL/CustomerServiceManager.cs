/*
 * Forwards reads and writes of customer service entries to CustomerServiceService, creating one
 * new service object per call and returning its DataTable or bool untouched. The class holds no
 * fields, so the calls can come in any order.
 */
using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 服务热线实例业务类
    /// </summary>
    public class CustomerServiceManager
    {
        /// <summary>
        /// 依据语言版本获取服务热线实例
        /// </summary>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>服务热线实例</returns>
        public DataTable GetCustomerServiceByLanguageVersion(string languageVersion)
        {
            // The language version text is passed as given, with no check or trimming here.
            return new CustomerServiceService().GetCustomerServiceByLanguageVersion(languageVersion);
        }

        /// <summary>
        /// 添加服务热线实例
        /// </summary>
        /// <param name="customerService">服务热线实例</param>
        /// <returns>bool值</returns>
        public bool AddCustomerService(CustomerService customerService)
        {
            return new CustomerServiceService().AddCustomerService(customerService);
        }

        /// <summary>
        /// 修改服务热线实例
        /// </summary>
        /// <param name="customerService">服务热线实例</param>
        /// <returns>bool值</returns>
        public bool ModifyCustomerService(CustomerService customerService)
        {
            // The bool is whatever the service reports; this layer adds no retry or exception
            // handling.
            return new CustomerServiceService().ModifyCustomerService(customerService);
        }

        /// <summary>
        /// 删除服务热线实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteCustomerService(int id)
        {
            return new CustomerServiceService().DeleteCustomerService(id);
        }
    }
}
