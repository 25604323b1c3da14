/*
 * Forwards draft-box queries, inserts and deletes to DraftBoxService. The service is built anew
 * per call and its result returned as is, so the manager holds nothing between calls.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class DraftBoxManager
    {
        /// <summary>
        /// Draft rows are fetched by sender name as a string, while single-row reads and deletions
        /// use the int id.
        /// </summary>
        public DataTable GetDraftBoxBySender(string sender)
        {
            DraftBoxService draftBoxService = new DraftBoxService();
            return draftBoxService.GetDraftBoxBySender(sender);
        }

        public DataTable GetDraftBoxById(int id)
        {
            DraftBoxService draftBoxService = new DraftBoxService();
            return draftBoxService.GetDraftBoxById(id);
        }

        public bool AddDraftBox(DraftBox draftBox)
        {
            DraftBoxService draftBoxService = new DraftBoxService();
            return draftBoxService.AddDraftBox(draftBox);
        }

        public bool DeleteDraftBox(int id)
        {
            DraftBoxService draftBoxService = new DraftBoxService();
            return draftBoxService.DeleteDraftBox(id);
        }
    }
}
