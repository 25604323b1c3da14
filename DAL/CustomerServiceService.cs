/*
 * Maintains customer service entries in tb_customerService: list them by languageVersion, insert,
 * update and delete. Each method runs one parameterized text command through SqlHelper on
 * SqlConnectionString.conn. Reads return a DataTable and writes return whether at least one row
 * was affected. Every method catches any exception and falls back to an empty table or false, so a
 * caller sees the same result for an error as for no match.
 */
using System.Linq;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;
using Models;

namespace DAL
{
    public class CustomerServiceService
    {
        ///<summary>
        /// 通过语言版本编号得到客户服务
        ///</summary>
        public DataTable GetCustomerServiceByLanguageVersion(string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // Filters on languageVersion without returning that column, and sorts the rows by
                // title.
                string strSql = string.Format("select id,customerServiceType,customerServiceNo,title from tb_customerService where languageVersion=@languageVersion order by title");
                SqlParameter[] param = { new SqlParameter("@languageVersion",languageVersion) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, param).Tables[0];
            }
            catch { }

            // On an error this is the empty table created at the start, with no columns.
            return dt;
        }
        ///<summary>
        /// 添加客户服务
        ///</summary>
        public bool AddCustomerService(CustomerService customerService)
        {
            bool result = false;
            try
            {
                // id is not in the column list, so the database supplies it. languageVersion is
                // written only here.
                string strSql = string.Format("insert into tb_customerService(customerServiceType,customerServiceNo,title,languageVersion) values(@customerServiceType,@customerServiceNo,@title,@languageVersion)");
                SqlParameter[] param = { 
                                       new SqlParameter("@customerServiceType",customerService.CustomerServiceType),
                                       new SqlParameter("@customerServiceNo",customerService.CustomerServiceNo),
                                       new SqlParameter("@title",customerService.Title),
                                       new SqlParameter("@languageVersion",customerService.LanguageVersion)
                                   };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        ///<summary>
        /// 修改客户服务
        ///</summary>
        public bool ModifyCustomerService(CustomerService customerService)
        {
            bool result = false;
            try
            {
                // Only customerServiceNo and title change. customerServiceType and languageVersion
                // keep their stored values even if the entity holds different ones.
                string strSql = string.Format("update tb_customerService set customerServiceNo=@customerServiceNo,title=@title where id=@id");
                SqlParameter[] param = { 
                                       new SqlParameter("@customerServiceNo",customerService.CustomerServiceNo),
                                       new SqlParameter("@title",customerService.Title),
                                       new SqlParameter("@id",customerService.Id),
                                   };
                // An Id that matches no row affects 0 rows, so the method returns false without
                // any error.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        ///<summary>
        /// 删除客户服务
        ///</summary>
        public bool DeleteCustomerService(int id)
        {
            bool result = false;
            try
            {
                string strSql = string.Format("delete from tb_customerService where id=@id");
                SqlParameter[] param ={ new SqlParameter("@id", id) };
                // Returns false both when no row has this id and when the delete throws.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
    }
}
