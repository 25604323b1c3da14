using DAL;
using Models;

namespace BLL
{
    /// <summary>
    /// 用户浏览实例业务类
    /// </summary>
    public class UserBrowseManager
    {
        /// <summary>
        /// 添加浏览记录
        /// </summary>
        /// <param name="userBrowse">浏览记录</param>
        /// <returns>bool值</returns>
        public bool AddUserBrowse(UserBrowse userBrowse)
        {
            // Add only. The service's bool is returned unchanged.
            return new UserBrowseService().AddUserBrowse(userBrowse);
        }
    }
}
