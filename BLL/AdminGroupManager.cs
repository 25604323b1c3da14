/*
 * Forwards admin-group reads and writes to AdminGroupService. Each method builds a new service and
 * returns its result unchanged. The class keeps no state, so calls need no particular order and
 * any instance will do.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class AdminGroupManager
    {
        public DataTable GetAllAdminGroup()
        {
            var manager = new AdminGroupService();
            return manager.GetAllAdminGroup();
        }

        public DataTable GetAdminGroupById(int id)
        {
            var manager = new AdminGroupService();
            return manager.GetAdminGroupById(id);
        }


        /// <summary>
        /// AddAdminGroup returns an int from the service, unlike the bool returned by the modify
        /// and delete calls beside it.
        /// </summary>
        public int AddAdminGroup(AdminGroup adminGroup)
        {
            var manager = new AdminGroupService();
            return manager.AddAdminGroup(adminGroup);
        }

        public bool ModifyAdminGroup(AdminGroup adminGroup)
        {
            var manager = new AdminGroupService();
            return manager.ModifyAdminGroup(adminGroup);
        }

        public bool DeleteAdminGroup(int id)
        {
            var manager = new AdminGroupService();
            return manager.DeleteAdminGroup(id);
        }
    }
}
