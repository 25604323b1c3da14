/*
 * Runs the stored procedure pro_initialize on the shared connection and returns true only when it
 * reports at least one affected row. Any exception is swallowed and yields false.
 */
using System.Text;using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;
namespace DAL
{
    /// <summary>
    /// 初始化前台业务层
    /// </summary>
    public class InitializeService
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            bool flag = false;
            try
            {
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_initialize") > 0)
                    flag = true;
            }
            catch
            {
            }
            return flag;
        }
    }
}
