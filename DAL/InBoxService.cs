/*
 * Serves the inbox table tb_inBox: list a recipient's messages, count unread ones, read one by id,
 * mark one read and delete one. Each method runs a parameterized command through SqlHelper on the
 * shared connection string. Each one catches every exception and returns an empty table, 0 or
 * false instead. isRead works as a flag: 0 means unread and 1 is set by ModifyInBoxReadById, which
 * is what the unread count filters on.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace DAL
{
    /// <summary>
    /// 收件箱
    /// </summary>
    public class InBoxService
    {
        /// <summary>
        /// 根据收件人获取收件箱
        /// </summary>
        /// <param name="addressee"></param>
        /// <returns></returns>
        public DataTable GetInBoxByAddressee(string addressee)
        {
            // A column-less table comes back if the query throws. A recipient with no mail gets
            // the columns with zero rows.
            DataTable dt = new DataTable();
            try
            {
                // receiveTime is cut to 19 characters of style 121, which is yyyy-mm-dd hh:mi:ss
                // without milliseconds, and rows are listed newest first.
                string sql = string.Format("select id,sender,addressee,title,[content],isRead,convert(nvarchar(19),receiveTime,121) as receiveTime from tb_inBox where addressee=@addressee order by receiveTime desc");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@addressee",addressee)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 根据收件人获取收件箱未读消息数
        /// </summary>
        /// <param name="addressee"></param>
        /// <returns></returns>
        public int GetInBoxNoIsReadByAddressee(string addressee)
        {
            int noRead = 0;
            try
            {
                string sql = string.Format("select count(*) from tb_inBox where addressee=@addressee and isRead=0");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@addressee",addressee)
                };
                // count(*) always yields one value, so a recipient with no unread rows gets 0, and
                // a failed query also leaves 0.
                noRead = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, parm));
            }
            catch { }
            return noRead;
        }

        /// <summary>
        /// 根据指定的id删除收件箱
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteInBox(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format("delete from tb_inBox where id=@id");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@id",id)
                };
                // False both when the id does not exist and when the command fails.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm) > 0)
                    result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 根据id获取收件箱信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetInBoxById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Returns neither isRead nor receiveTime, and reading a message here does not mark
                // it read.
                string sql = string.Format("select id,sender,addressee,title,[content] from tb_inBox where id=@id");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@id",id)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 根据id将指定收件箱更改为已读
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ModifyInBoxReadById(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format("update tb_inBox set isRead=1 where id=@id");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@id",id)
                };
                // Re-marking an already read row still matches it and returns true. Only a missing
                // id or an error gives false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
    }
}
