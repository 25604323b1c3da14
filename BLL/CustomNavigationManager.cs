using Models;
using DAL;
using System.Data;


namespace BLL
{
    /// <summary>
    /// 导航栏实例业务类
    /// </summary>
    public class CustomNavigationManager
    {
        /// <summary>
        /// 获取所有导航栏
        /// </summary>
        /// <returns>导航栏</returns>
        public DataTable GetAllCustomNavigation()
        {
            // Takes no filter, so the whole result from the service comes back in one table.
            return new CustomNavigationService().GetAllCustomNavigation();
        }


        /// <summary>
        /// 依据编号获取导航栏
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>导航栏</returns>
        public DataTable GetCustomNavigationById(int id)
        {
            // Looks up by int id. A new service is made on each call, so nothing is cached.
            return new CustomNavigationService().GetCustomNavigationById(id);
        }

        /// <summary>
        /// 添加导航栏
        /// </summary>
        /// <param name="customNavigation">导航栏</param>
        /// <returns>bool值</returns>
        public bool AddCustomNavigation(CustomNavigation customNavigation)
        {
            return new CustomNavigationService().AddCustomNavigation(customNavigation);
        }


        /// <summary>
        /// 修改导航栏
        /// </summary>
        /// <param name="customNavigation">导航栏实例</param>
        /// <returns>bool值</returns>
        public bool ModifyCustomNavigation(CustomNavigation customNavigation)
        {
            return new CustomNavigationService().ModifyCustomNavigation(customNavigation);
        }


        /// <summary>
        /// 删除导航栏
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteCustomNavigation(int id)
        {
            // Deletes by int id. The service's bool is returned as is and exceptions are not
            // caught here.
            return new CustomNavigationService().DeleteCustomNavigation(id);
        }
    }
}
