/*
 * Forwards specification-value lookups by id or by specification, plus insert, edit and delete, to
 * SpecificationsValueService. Each call gets a new service, and results are returned as is.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class SpecificationsValueManager
    {
        /// <summary>
        /// GetSpecificationsValueById and GetSpecificationsValueBySpecifications both take one int,
        /// so passing a specification id to the first, or a value id to the second, compiles and
        /// queries the other key.
        /// </summary>
        public DataTable GetSpecificationsValueById(int id)
        {
            var specificationsValueService = new SpecificationsValueService();
            return specificationsValueService.GetSpecificationsValueById(id);
        }

        public DataTable GetSpecificationsValueBySpecifications(int specifications)
        {
            var specificationsValueService = new SpecificationsValueService();
            return specificationsValueService.GetSpecificationsValueBySpecifications(specifications);
        }

        public bool AddSpecificationsValue(SpecificationsValue specificationsValue)
        {
            var specificationsValueService = new SpecificationsValueService();
            return specificationsValueService.AddSpecificationsValue(specificationsValue);
        }

        public bool ModifySpecificationsValue(SpecificationsValue specificationsValue)
        {
            var specificationsValueService = new SpecificationsValueService();
            return specificationsValueService.ModifySpecificationsValue(specificationsValue);
        }

        /// <summary>
        /// Deletes a single value by id; nothing here removes all the values of a specification at
        /// once.
        /// </summary>
        public bool DeleteSpecificationsValue(int id)
        {
            var specificationsValueService = new SpecificationsValueService();
            return specificationsValueService.DeleteSpecificationsValue(id);
        }
    }
}
