/*
 * Forwards freight-template listing by language version, lookup by id, and add, modify and delete
 * to FreightTemplateService. Each call gets its own service instance and returns the service's
 * result unchanged.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class FreightTemplateManager
    {
        /// <summary>
        /// No filtering or defaulting of languageVersion happens at this layer; the string goes
        /// through as given.
        /// </summary>
        public DataTable GetFreightTemplateByLanguageVersion(string languageVersion)
        {
            var manager = new FreightTemplateService();
            return manager.GetFreightTemplateByLanguageVersion(languageVersion);
        }

        public DataTable GetFreightTemplateById(int id)
        {
            var manager = new FreightTemplateService();
            return manager.GetFreightTemplateById(id);
        }

        /// <summary>
        /// Unlike AddGoodsPromotion and AddAdminGroup, which return int, this add reports its
        /// outcome only as a bool.
        /// </summary>
        public bool AddFreightTemplate(FreightTemplate freightTemplate)
        {
            var manager = new FreightTemplateService();
            return manager.AddFreightTemplate(freightTemplate);
        }

        public bool ModifyFreightTemplate(FreightTemplate freightTemplate)
        {
            var manager = new FreightTemplateService();
            return manager.ModifyFreightTemplate(freightTemplate);
        }

        public bool DeleteFreightTemplate(int id)
        {
            var manager = new FreightTemplateService();
            return manager.DeleteFreightTemplate(id);
        }
    }
}
