/*
 * Reads, creates and deletes rows of tb_draftBox through SqlHelper, using the shared connection
 * string from SqlConnectionString. Every method builds a parameterized command, runs it and
 * catches any exception, so callers see a failure only as an empty table or false. Inserts go
 * through the stored procedure pro_draftBox_add, while reads and deletes use inline SQL.
 */
using System.Data;
using System.Data.SqlClient;
using Models;
using Microsoft.ApplicationBlocks.Data;

namespace DAL
{
    /// <summary>
    /// 草稿箱
    /// </summary>
    public class DraftBoxService
    {
        /// <summary>
        /// 根据发件人获取草稿箱
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public DataTable GetDraftBoxBySender(string sender)
        {
            // Stays a column-less empty table if the query throws. A sender with no drafts instead
            // gets the selected columns with zero rows.
            DataTable dt = new DataTable();
            try
            {
                // Style 121 gives yyyy-mm-dd hh:mi:ss.mmm, and cutting it to 16 characters keeps
                // only yyyy-mm-dd hh:mi, so saveTime comes back without seconds.
                string sql = string.Format("select id,addressee,title,[content],convert(nvarchar(16),saveTime,121) as saveTime from tb_draftBox where sender=@sender");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@sender",sender)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 根据id获取草稿箱信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetDraftBoxById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Unlike the sender query, saveTime is not selected here, and an unknown id yields
                // zero rows.
                string sql = string.Format("select id,addressee,title,[content] from tb_draftBox where id=@id");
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
        /// 添加草稿箱
        /// </summary>
        /// <param name="draftBox"></param>
        /// <returns></returns>
        public bool AddDraftBox(DraftBox draftBox)
        {
            bool result = false;
            try
            {
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@sender",draftBox.Sender),
                    new SqlParameter("@addressee",draftBox.Addressee),
                    new SqlParameter("@title",draftBox.Title),
                    new SqlParameter("@content",draftBox.Content),
                    new SqlParameter("@languageVersion",draftBox.LanguageVersion)
                };
                // True only when the procedure reports at least one affected row. Only the five
                // listed model properties are sent.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_draftBox_add", parm) > 0)
                    result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 根据id删除草稿箱
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteDraftBox(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format("delete from tb_draftBox where id=@id");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@id",id)
                };
                // Deleting an id that does not exist affects no rows and returns false, the same
                // result as a failed command.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
    }
}
