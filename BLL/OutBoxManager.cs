/*
 * Forwards sent-mail listing, sending and deletion to OutBoxService, with one new service per
 * call.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class OutBoxManager
    {
        public DataTable GetOutBoxBySender(string sender)
        {
            var outBoxService = new OutBoxService();
            return outBoxService.GetOutBoxBySender(sender);
        }

        /// <summary>
        /// SendEmail returns the service's bool as is; this layer does no retry or check.
        /// </summary>
        public bool SendEmail(OutBox outBox)
        {
            var outBoxService = new OutBoxService();
            return outBoxService.SendEmail(outBox);
        }

        public bool DeleteOutBox(int id)
        {
            var outBoxService = new OutBoxService();
            return outBoxService.DeleteOutBox(id);
        }
    }
}
