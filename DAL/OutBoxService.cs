/*
 * Lists, stores and deletes outbox messages in tb_outBox, with each method issuing its own
 * SqlHelper call on the shared SqlConnectionString.conn. SendEmail hands its five values to the
 * stored procedure pro_sendEmail, while listing and deletion use inline parameterized SQL. Any
 * exception is swallowed and comes back as an empty table or false.
 */
using System.Linq;
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using System.Data.SqlClient;
using Models;

namespace DAL
{
    public class OutBoxService
    {
        /// <summary>
        /// 读取发送箱
        /// </summary>
        /// <param name="sender">登录用户名</param>
        /// <returns>datatable</returns>
        public DataTable GetOutBoxBySender(string sender)
        {
            DataTable displayList = new DataTable();
            try
            {
                // Style 121 formats a datetime as yyyy-mm-dd hh:mi:ss.mmm, and truncating it to
                // nvarchar(16) keeps only the date, hour and minute. sendTime therefore arrives as
                // text, not as a DateTime. With no ORDER BY, row order is whatever the server
                // returns.
                string mySelectQuery = string.Format("select id,addressee,title,[content],convert(nvarchar(16),sendTime,121) as sendTime from tb_outBox where sender=@sender");
                SqlParameter[] paras = { new SqlParameter("@sender", sender) };
                displayList = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, mySelectQuery, paras).Tables[0];
            }
            catch
            {

            }
            return displayList;
        }
        /// <summary>
        /// 发送邮件,存储过程
        /// </summary>
        /// <param name="outBox">OutBox</param>
        /// <returns>成功返回true</returns>
        public bool SendEmail(OutBox outBox)
        {
            bool okTag = false;
            try
            {
                SqlParameter[] sqlParameter = {
                                                  new SqlParameter("@sender",outBox.Sender),
                                                  new SqlParameter("@addressee",outBox.Addressee),
                                                  new SqlParameter("@title",outBox.Title),
                                                  new SqlParameter("@content",outBox.Content),
                                                  new SqlParameter("@languageVersion",outBox.LanguageVersion)
                                              };
                // Success depends only on the positive affected-row count the procedure reports.
                // What the procedure writes is decided inside it, not here.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_sendEmail", sqlParameter) > 0) okTag = true;
            }
            catch
            {
            }
            return okTag;
        }
        /// <summary>
        /// 删除发送箱
        /// </summary>
        /// <param name="id">自增ID</param>
        /// <returns>成功返回true</returns>
        public bool DeleteOutBox(int id)
        {
            bool okTag = false;
            try
            {
                string mydelectQuery = string.Format("delete from tb_outBox where id=@id");
                SqlParameter[] paras = { new SqlParameter("@id", id) };
                // True only when a row with that id existed and was deleted.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, mydelectQuery, paras) > 0) okTag = true;
            }
            catch
            {

            }
            return okTag;
        }
    }
}
