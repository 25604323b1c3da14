/*
 * Reads admin menu entries from tb_menu by parent menu. One method returns all child menus, and
 * the other returns only those linked to an admin group through tb_groupPower. Both use SqlHelper
 * on SqlConnectionString.conn and return an empty table if the query throws.
 */
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class MenuService
    {
        #region 获取菜单
        ///<summary>
        /// 通过后台用户组编号和父菜单编号得到相应的菜单
        ///</summary>
        public DataTable GetMenuByAdminGroupAndParentMenu(int adminGroup,int parentMenu)
        {
            DataTable dt = new DataTable();
            try
            {
                // The query is written as a left join, but the where test on b.adminGroup drops
                // menus with no matching tb_groupPower row. Only menus granted to the group come
                // back. A menu linked twice to the same group appears twice.
                string strSql = string.Format("select a.id,menuName,menuUrl from tb_menu a left join tb_groupPower b on a.id=b.menu where b.adminGroup=@adminGroup and parentMenu=@parentMenu");
                SqlParameter[] param = { 
                                       new SqlParameter("@adminGroup",adminGroup),
                                       new SqlParameter("@parentMenu",parentMenu)
                                   };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, param).Tables[0];
            }
            catch { }
            return dt;
        }
        ///<summary>
        /// 通过父菜单编号得到相应后台菜单
        ///</summary>
        public DataTable GetMenuByParentMenu(int parentMenu)
        {
            DataTable dt = new DataTable();
            try
            {
                // Applies no permission filter: every child of parentMenu is returned.
                string strSql = string.Format("select id,menuName,menuUrl from tb_menu where parentMenu=@parentMenu");
                SqlParameter[] param = { new SqlParameter("@parentMenu", parentMenu) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, param).Tables[0];
            }
            catch { }
            return dt;
        } 
        #endregion
    }
}
