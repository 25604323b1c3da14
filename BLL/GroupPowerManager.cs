/*
 * Forwards permission reads for an admin group, and permission inserts and deletes, to
 * GroupPowerService, building one service per call.
 */
using DAL;
using System.Data;
using Models;

namespace BLL
{
    public class GroupPowerManager
    {
        //获取指定管理组的权限
        public DataTable GetGroupPowerByAdminGroup(int adminGroup)
        {
            GroupPowerService groupPowerService = new GroupPowerService();
            return groupPowerService.GetGroupPowerByAdminGroup(adminGroup);
        }

        //添加权限 
        public bool AddGroupPower(GroupPower groupPower)
        {
            // Powers are added one at a time; there is no bulk add, so granting several powers
            // takes several calls, each with its own service instance.
            GroupPowerService groupPowerService = new GroupPowerService();
            return groupPowerService.AddGroupPower(groupPower);
        }

        //删除权限
        public bool DeleteGroupPower(int id)
        {
            GroupPowerService groupPowerService = new GroupPowerService();
            return groupPowerService.DeleteGroupPower(id);
        }
    }
}
