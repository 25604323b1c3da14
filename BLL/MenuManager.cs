using System.Data;
using DAL;

namespace BLL
{
    /// <summary>
    /// 菜单管理业务类
    /// </summary>
    public class MenuManager
    {
        /// <summary>
        /// 依据用户与父菜单获取下级菜单
        /// </summary>
        /// <param name="adminGroup">用户</param>
        /// <param name="parentMenu">父菜单</param>
        /// <returns>下级菜单数据</returns>
        public DataTable GetMenuByAdminGroupAndParentMenu(int adminGroup, int parentMenu)
        {
            // Filters by both admin group and parent menu, while GetMenuByParentMenu filters by
            // parent only.
            return new MenuService().GetMenuByAdminGroupAndParentMenu(adminGroup, parentMenu);
        }

        /// <summary>
        /// 依据父菜单获取下级菜单
        /// </summary>
        /// <param name="parentMenu">父菜单</param>
        /// <returns>下级菜单数据</returns>
        public DataTable GetMenuByParentMenu(int parentMenu)
        {
            // No admin group filter is applied in this overload.
            return new MenuService().GetMenuByParentMenu(parentMenu);
        }
    }
}
