/*
 * Forwards mail-record reads and edits to MailService, building a fresh service per call and
 * returning its result as is.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class MailManager
    {
        /// <summary>
        /// Only an enabled-mail listing is exposed; there is no method here that lists every mail
        /// record.
        /// </summary>
        public DataTable GetAllEnabledMail()
        {
            var manager = new MailService();
            return manager.GetAllEnabledMail();
        }

        public DataTable GetMailById(int id)
        {
            var manager = new MailService();
            return manager.GetMailById(id);
        }

        public bool AddMail(Mail mail)
        {
            var manager = new MailService();
            return manager.AddMail(mail);
        }

        public bool ModifyMail(Mail mail)
        {
            var manager = new MailService();
            return manager.ModifyMail(mail);
        }

        public bool DeleteMail(int id)
        {
            var manager = new MailService();
            return manager.DeleteMail(id);
        }
    }
}
