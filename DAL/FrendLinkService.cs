/*
 * Reads and writes friendly-link rows in tb_frendLink through SqlHelper, with the shared
 * SqlConnectionString.conn and a named SQL parameter for every value. Each method builds one
 * statement, runs it, and returns either the first result table or whether any row was affected.
 * Every method swallows all exceptions: readers then return a new empty DataTable and writers
 * return false.
 */
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;

using Models;

namespace DAL
{
    public class FrendLinkService
    {
        /// <summary>
        /// Returns id, name, URL and logo of the links whose languageVersion matches, ascending by
        /// sortOrder. No match gives a table with these columns but no rows, while an error gives
        /// the column-less DataTable created here.
        /// </summary>
        public DataTable GetFrendLinkByLanguageVersion(string languageVersion)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format("select id,linkName,linkUrl,linkLogo from tb_frendLink where languageVersion=@languageVersion order by sortOrder");
                SqlParameter[] sqlPms ={
                                        new SqlParameter("@languageVersion",languageVersion)
                                   };
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, sqlPms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Looks up one link by primary key and, unlike the language listing, also returns
        /// sortOrder.
        /// </summary>
        public DataTable GetFrendLinkById(int id)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format("select id,linkName,linkUrl,linkLogo,sortOrder from tb_frendLink where id=@id");
                SqlParameter[] sqlPms ={
                                        new SqlParameter("@id",id)
                                   };
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, sqlPms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Inserts one link without writing the id column; true only when the insert reports at
        /// least one affected row.
        /// </summary>
        public bool AddFrendLink(FrendLink frendLink)
        {
            bool b = false;
            try
            {
                string sql = string.Format("insert into tb_frendLink(linkName,linkUrl,linkLogo,sortOrder,languageVersion) values(@linkName,@linkUrl,@linkLogo,@sortOrder,@languageVersion)");
                SqlParameter[] pms ={
                                       new SqlParameter("@linkName",frendLink.LinkName),
                                       new SqlParameter("@linkUrl",frendLink.LinkUrl),
                                       new SqlParameter("@linkLogo",frendLink.LinkLogo),
                                       new SqlParameter("@sortOrder",frendLink.SortOrder),
                                       new SqlParameter("@languageVersion",frendLink.LanguageVersion)
                                   };

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms) > 0) b = true;
            }
            catch { }
            return b;
        }

        /// <summary>
        /// Rewrites name, URL and sortOrder of the row with frendLink.Id; languageVersion is never
        /// changed here.
        /// </summary>
        public bool ModifyFrendLink(FrendLink frendLink)
        {
            bool b = false;
            try
            {
                string sql = "";
                // A null LinkLogo picks the statement without linkLogo, so the stored logo is
                // kept; any non-null value, even an empty string, replaces it.
                if (frendLink.LinkLogo != null)
                    sql = string.Format("update tb_frendLink set linkName=@linkName,linkUrl=@linkUrl,linkLogo=@linkLogo,sortOrder=@sortOrder where id=@id");
                else
                    sql = string.Format("update tb_frendLink set linkName=@linkName,linkUrl=@linkUrl,sortOrder=@sortOrder where id=@id");

                SqlParameter[] pms ={
                                          new SqlParameter("@linkName",frendLink.LinkName),
                                          new SqlParameter("@linkUrl",frendLink.LinkUrl),
                                          new SqlParameter("@linkLogo",frendLink.LinkLogo),
                                          new SqlParameter("@sortOrder",frendLink.SortOrder),                                       
                                          new SqlParameter("@id",frendLink.Id)
                                      };

                // Zero affected rows, as when no row has this id, gives false just like an error.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms) > 0) b = true;
            }
            catch { }
            return b;
        }

        /// <summary>
        /// Removes the link with this id; false both when no row matched and when the delete threw.
        /// </summary>
        public bool DeleteFrendLink(int id)
        {
            bool b = false;
            try
            {
                string sql = string.Format("delete from tb_frendLink where id=@id");
                SqlParameter[] pms ={
                                       new SqlParameter("@id",id)
                                   };

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms) > 0) b = true;
            }
            catch { }
            return b;
        }
    }
}
