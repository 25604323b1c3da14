/*
 * Forwards reply inserts and reply lookups to MessageReplyService, with one new service per call.
 */
using DAL;
using Models;
using System.Data;

namespace BLL
{
    public class MessageReplyManager
    {
        public bool AddMessageReply(MessageReply messageReply)
        {
            MessageReplyService messageReplyService = new MessageReplyService();
            return messageReplyService.AddMessageReply(messageReply);
        }

        /// <summary>
        /// The parameter is named onlineMessage, not id, and is forwarded as the service's single
        /// int argument.
        /// </summary>
        public DataTable GetMessageReplyById(int onlineMessage)
        {
            MessageReplyService messageReplyService = new MessageReplyService();
            return messageReplyService.GetMessageReplyById(onlineMessage);
        }
    }
}
