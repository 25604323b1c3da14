/*
 * Forwards inbox listing, unread counting, single reads, read-flag updates and deletes to
 * InBoxService, with one new service per call.
 */
using System.Data;
using Models;
using DAL;

namespace BLL
{
    public class InBoxManager
    {
        public DataTable GetInBoxByAddressee(string addressee)
        {
            InBoxService inBoxService = new InBoxService();
            return inBoxService.GetInBoxByAddressee(addressee);
        }

        /// <summary>
        /// Returns an int, not a table, for the given addressee string.
        /// </summary>
        public int GetInBoxNoIsReadByAddressee(string addressee)
        {
            InBoxService inBoxService = new InBoxService();
            return inBoxService.GetInBoxNoIsReadByAddressee(addressee);
        }

        public bool DeleteInBox(int id)
        {
            InBoxService inBoxService = new InBoxService();
            return inBoxService.DeleteInBox(id);
        }

        /// <summary>
        /// Reading a message by id does not change its read state here; ModifyInBoxReadById is a
        /// separate call the caller must make.
        /// </summary>
        public DataTable GetInBoxById(int id)
        {
            InBoxService inBoxService = new InBoxService();
            return inBoxService.GetInBoxById(id);
        }

        public bool ModifyInBoxReadById(int id)
        {
            InBoxService inBoxService = new InBoxService();
            return inBoxService.ModifyInBoxReadById(id);
        }
    }
}
