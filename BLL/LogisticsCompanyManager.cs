/*
 * Forwards logistics-company listing, lookup, insert, edit and delete to LogisticsCompanyService,
 * creating a new service in every method and returning its result untouched. With no fields,
 * instances hold no state and can be shared or discarded freely.
 */
using Models;
using DAL;
using System.Data;

namespace BLL
{
    public class LogisticsCompanyManager
    {
        /// <summary>
        /// Takes no filter; whatever rows the service returns come back as one DataTable.
        /// </summary>
        public DataTable GetAllLogisticsCompany()
        {
            LogisticsCompanyService logisticsCompanyService = new LogisticsCompanyService();
            return logisticsCompanyService.GetAllLogisticsCompany();
        }

        public DataTable GetLogisticsCompanyById(int id)
        {
            LogisticsCompanyService logisticsCompanyService = new LogisticsCompanyService();
            return logisticsCompanyService.GetLogisticsCompanyById(id);
        }

        public bool AddLogisticsCompany(LogisticsCompany logisticsCompany)
        {
            LogisticsCompanyService logisticsCompanyService = new LogisticsCompanyService();
            return logisticsCompanyService.AddLogisticsCompany(logisticsCompany);
        }

        /// <summary>
        /// Success is reported only as a bool; no row count or error detail reaches the caller from
        /// this layer.
        /// </summary>
        public bool ModifyLogisticsCompany(LogisticsCompany logisticsCompany)
        {
            LogisticsCompanyService logisticsCompanyService = new LogisticsCompanyService();
            return logisticsCompanyService.ModifyLogisticsCompany(logisticsCompany);
        }

        public bool DeleteLogisticsCompany(int id)
        {
            LogisticsCompanyService logisticsCompanyService = new LogisticsCompanyService();
            return logisticsCompanyService.DeleteLogisticsCompany(id);
        }
    }
}
