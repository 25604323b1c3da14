/*
 * Forwards admin lookups, registration, login checks, edits and deletion to AdminService, building
 * a new service per call and returning its answer as is. Nothing is cached or shared between
 * calls, so each one stands alone.
 */
using System.Data;
using Models;
using DAL;

namespace BLL
{
    public class AdminManager
    {
        public DataTable GetAdminById(int id)
        {
            AdminService adminService = new AdminService();
            return adminService.GetAdminById(id);
        }

        public DataTable GetAdminByUserName(string userName)
        {
            AdminService adminService = new AdminService();
            return adminService.GetAdminByUserName(userName);
        }

        public bool AdminRegister(Admin admin)
        {
            AdminService adminService = new AdminService();
            return adminService.AdminRegister(admin);
        }

        public bool DetectionAdmin(string userName)
        {
            AdminService adminService = new AdminService();
            return adminService.DetectionAdmin(userName);
        }

        /// <summary>
        /// The whole Admin object is passed on, so which of its fields the login check reads is
        /// decided by AdminService, not here.
        /// </summary>
        public bool AdminLogin(Admin admin)
        {
            AdminService adminService = new AdminService();
            return adminService.AdminLogin(admin);
        }

        public bool ModifyAdminInfo(Admin admin)
        {
            AdminService adminService = new AdminService();
            return adminService.ModifyAdminInfo(admin);
        }

        /// <summary>
        /// ModifyAdminLoginInfo and ModifyAdminInfo take the same Admin type but call separate
        /// service methods; choose by which update the service should run.
        /// </summary>
        public bool ModifyAdminLoginInfo(Admin admin)
        {
            AdminService adminService = new AdminService();
            return adminService.ModifyAdminLoginInfo(admin);
        }

        public bool DeleteAdmin(int id)
        {
            AdminService adminService = new AdminService();
            return adminService.DeleteAdmin(id);
        }
    }
}
