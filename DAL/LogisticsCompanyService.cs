/*
 * Reads and maintains logistics companies in tb_logisticsCompany. It offers a short list ordered
 * by sortOrder, a detail lookup by id, insert, update and delete. All methods run parameterized
 * text commands through SqlHelper on SqlConnectionString.conn. Reads return a DataTable, falling
 * back to an empty table on error. Writes return true only when at least one row was affected, and
 * false on error.
 */
using System.Linq;
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using System.Data.SqlClient;
using Models;

namespace DAL
{
    public class LogisticsCompanyService
    {
        #region 物流
        ///<summary>
        /// 得到全部物流
        ///</summary>
        public DataTable GetAllLogisticsCompany()
        {
            DataTable dt = new DataTable();
            try
            {
                // Returns only id and name for every row, ordered ascending by sortOrder. There is
                // no languageVersion filter, so rows added under every language version appear
                // together.
                string strSql = string.Format("select id,logisticsCompanyName from tb_logisticsCompany order by sortOrder");
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql).Tables[0];
            }
            catch { }

            // If the query throws, this is the empty table with no columns.
            return dt;
        }
        #endregion
        #region 商品物流
        ///<summary>
        /// 通过编号得到商品物流
        ///</summary>
        public DataTable GetLogisticsCompanyById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Adds logisticsCompanyUrl and sortOrder to the short list's columns but does not
                // return languageVersion.
                string strSql = string.Format("select id,logisticsCompanyName,logisticsCompanyUrl,sortOrder from tb_logisticsCompany where id=@id");
                SqlParameter[] param = { new SqlParameter("@id", id) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, param).Tables[0];
            }
            catch { }

            // An unknown id gives a table with the columns but no rows. An error gives a table
            // with no columns at all.
            return dt;
        }
        ///<summary>
        /// 添加商品物流
        ///</summary>
        public bool AddLogisticsCompany(LogisticsCompany logisticsCompany)
        {
            bool result = false;
            try
            {
                // languageVersion is written only on insert. ModifyLogisticsCompany leaves it
                // unchanged.
                string strSql = string.Format("insert into tb_logisticsCompany(logisticsCompanyName,logisticsCompanyUrl,sortOrder,languageVersion) values(@logisticsCompanyName,@logisticsCompanyUrl,@sortOrder,@languageVersion)");
                SqlParameter[] param = { 
                                       new SqlParameter("@logisticsCompanyName",logisticsCompany.LogisticsCompanyName),
                                       new SqlParameter("@logisticsCompanyUrl",logisticsCompany.LogisticsCompanyUrl),
                                       new SqlParameter("@sortOrder",logisticsCompany.SortOrder),
                                       new SqlParameter("@languageVersion",logisticsCompany.LanguageVersion)
                                   };
                // One inserted row makes the result true.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        ///<summary>
        /// 修改商品物流
        ///</summary>
        public bool ModifyLogisticsCompany(LogisticsCompany logisticsCompany)
        {
            bool result = false;
            try
            {
                // Updates name, url and sortOrder for the row matching Id. languageVersion is not
                // touched.
                string strSql = string.Format("update tb_logisticsCompany set logisticsCompanyName=@logisticsCompanyName,logisticsCompanyUrl=@logisticsCompanyUrl,sortOrder=@sortOrder where id=@id");
                SqlParameter[] param ={ 
                                       new SqlParameter("@logisticsCompanyName",logisticsCompany.LogisticsCompanyName),
                                       new SqlParameter("@logisticsCompanyUrl",logisticsCompany.LogisticsCompanyUrl),
                                       new SqlParameter("@sortOrder",logisticsCompany.SortOrder),
                                       new SqlParameter("@id",logisticsCompany.Id)
                                   };
                // false when no row has logisticsCompany.Id or when the update throws.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        ///<summary>
        /// 删除商品物流
        ///</summary>
        public bool DeleteLogisticsCompany(int id)
        {
            bool result = false;
            try
            {
                string strSql = string.Format("delete from tb_logisticsCompany where id=@id");
                SqlParameter[] param ={ new SqlParameter("@id", id) };
                // false when no row has this id, as well as on error.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param) > 0)
                    result = true;
            }
            catch { }
            return result;
        } 
        #endregion
    }
}
