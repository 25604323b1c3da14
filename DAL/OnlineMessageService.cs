/*
 * Maintains visitor messages in tb_onlineMessage: read one by id, insert, mark as replied, set
 * whether it is shown, and delete. Each method runs one parameterized text command through
 * SqlHelper against SqlConnectionString.conn. Reads return a DataTable and writes return true only
 * when at least one row was affected. Any exception is caught and turned into an empty table or
 * false.
 */
using System.Linq;
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using System.Data.SqlClient;
using Models;

namespace DAL
{
    public class OnlineMessageService
    {
        ///<summary>
        /// 通过id得到留言
        ///</summary>
        public DataTable GetOnlineMessageById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Style 121 formats a datetime as yyyy-mm-dd hh:mi:ss.mmm, and nvarchar(10) keeps
                // only the first ten characters. So messageTime comes back as a date string such
                // as 2000-01-31, with no time part.
                string strSql = string.Format("select id,messageUser,title,[content],contact,convert(nvarchar(10),messageTime,121) as messageTime,messageIP,isReply,isShow from tb_onlineMessage where id=@id");
                // The single SqlParameter is passed directly because SqlHelper takes its
                // parameters as a params array.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, new SqlParameter("@id", id)).Tables[0];
            }
            catch { }

            return dt;
        }
        ///<summary>
        /// 添加留言
        ///</summary>
        public bool AddOnlineMessage(OnlineMessage onlineMessage)
        {
            bool result = false;
            try
            {
                // messageTime, isReply and isShow are not in the column list, so their initial
                // values are left to the database.
                string strSql = string.Format("insert into tb_onlineMessage(messageUser,title,[content],contact,messageIP,languageVersion) values(@messageUser,@title,@content,@contact,@messageIP,@languageVersion)");
                SqlParameter[] param = { 
                                       new SqlParameter("@messageUser",onlineMessage.MessageUser),
                                       new SqlParameter("@title",onlineMessage.Title),
                                       new SqlParameter("@content",onlineMessage.Content),
                                       new SqlParameter("@contact",onlineMessage.Contact),
                                       new SqlParameter("@messageIP",onlineMessage.MessageIP),
                                       new SqlParameter("@languageVersion",onlineMessage.LanguageVersion)
                                   };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        ///<summary>
        /// 修改留言回复
        ///</summary>
        public bool ModifyOnlineMessageReply(int id)
        {
            bool result = false;
            try
            {
                // Only sets isReply to 1. No reply text is stored here, and this class has no way
                // to set the flag back.
                string strSql = string.Format("update tb_onlineMessage set isReply=1 where id=@id");
                SqlParameter[] param ={ 
                                       new SqlParameter("@id",id),
                                   };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        ///<summary>
        /// 修改留言显示状态
        ///</summary>
        public bool ModifyOnlineMessageIsShow(OnlineMessage onlineMessage)
        {
            bool result = false;
            try
            {
                // Only isShow is taken from the entity. The other properties of onlineMessage are
                // ignored apart from Id.
                string strSql = string.Format("update tb_onlineMessage set isShow=@isShow where id=@id");
                SqlParameter[] param ={ 
                                       new SqlParameter("@isShow",onlineMessage.IsShow),
                                       new SqlParameter("@id",onlineMessage.Id)
                                   };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        ///<summary>
        /// 删除留言
        ///</summary>
        public bool DeleteOnlineMessage(int id)
        {
            bool result = false;
            try
            {
                string strSql = string.Format("delete from tb_onlineMessage where id=@id");
                SqlParameter[] param ={ 
                                       new SqlParameter("@id",id),
                                   };
                // false when no message has this id or the delete throws.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
    }
}
