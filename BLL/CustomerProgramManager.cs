using DAL;

namespace BLL
{
    /// <summary>
    /// 客户端查询关联业务类
    /// </summary>
    public class CustomerProgramManager
    {
        /// <summary>
        /// 添加客户端查询关联
        /// </summary>
        /// <returns>bool值</returns>
        public bool AddMenu()
        {
            // Takes no arguments, so the service alone decides what is added.
            return new CustomerProgramService().AddMenu();
        }
    }
}
