/*
 * Forwards online-message lookup, insert, reply flagging, visibility change and delete to
 * OnlineMessageService, creating a new service per call and returning its result unchanged.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class OnlineMessageManager
    {
        public DataTable GetOnlineMessageById(int id)
        {
            OnlineMessageService onlineMessageService = new OnlineMessageService();
            return onlineMessageService.GetOnlineMessageById(id);
        }

        public bool AddOnlineMessage(OnlineMessage onlineMessage)
        {
            OnlineMessageService onlineMessageService = new OnlineMessageService();
            return onlineMessageService.AddOnlineMessage(onlineMessage);
        }

        /// <summary>
        /// Takes only an id, while ModifyOnlineMessageIsShow takes the whole OnlineMessage object.
        /// </summary>
        public bool ModifyOnlineMessageReply(int id)
        {
            OnlineMessageService onlineMessageService = new OnlineMessageService();
            return onlineMessageService.ModifyOnlineMessageReply(id);
        }

        /// <summary>
        /// The whole object is handed on; which of its fields the update reads is decided in
        /// OnlineMessageService.
        /// </summary>
        public bool ModifyOnlineMessageIsShow(OnlineMessage onlineMessage)
        {
            OnlineMessageService onlineMessageService = new OnlineMessageService();
            return onlineMessageService.ModifyOnlineMessageIsShow(onlineMessage);
        }

        /// <summary>
        /// Deletes by int id and reports only success or failure as a bool.
        /// </summary>
        public bool DeleteOnlineMessage(int id)
        {
            OnlineMessageService onlineMessageService = new OnlineMessageService();
            return onlineMessageService.DeleteOnlineMessage(id);
        }
    }
}
