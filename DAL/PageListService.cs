/*
 * Fetches one page of rows by passing the table, columns, sort field, page size and index, count
 * flag, order type and filter to the stored procedure pro_GetPageList. The result is returned as a
 * DataTable, and failures come back as an empty table.
 */
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    public class PageListService
    {
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetPageList(PageList pageList)
        {
            DataTable dt = new DataTable();
            try
            {
                SqlParameter[] parameters = {
                        new SqlParameter("@tblName", pageList.TblName),
                        new SqlParameter("@strGetFields",pageList.StrGetFields), 
                        new SqlParameter("@fldName",pageList.FldName),
                        new SqlParameter("@pageSize",pageList.PageSize),      
                        new SqlParameter("@pageIndex", pageList.PageIndex),      
                        new SqlParameter("@doCount",pageList.DoCount),
                        new SqlParameter("@orderType",pageList.OrderType),
                        new SqlParameter("@strWhere",pageList.StrWhere)
            };

                // Only the first result set is returned. On any exception, including a missing
                // result set, the method returns the empty table created before the call.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_GetPageList", parameters).Tables[0];
                return dt;
            }
            catch
            {
                return dt;
            }
        }





    }
}
