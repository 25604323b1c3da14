/*
 * Reads, adds and deletes rows of tb_expenseRecords, the expense entries kept per user. Reads and
 * deletes use inline SQL, while inserts go through the stored procedure pro_expenseRecordsAdd. All
 * calls go through SqlHelper and swallow exceptions, returning an empty table or false instead.
 */
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    public class ExpenseRecordsService
    {
        /// <summary>
        /// 根据用户获取用户费用记录
        /// </summary>
        /// <param name="expenseUser"></param>
        /// <returns></returns>
        public DataTable GetExpenseRecordsByUser(int expenseUser)
        {

            DataTable dt = new DataTable();
            try
            {
                // expenseMoney is converted to numeric(14,2), so a stored 7 comes back as 7.00.
                // createTime uses style 121 cut to 19 characters, which gives year-month-day
                // hours:minutes:seconds without the milliseconds. Rows come highest id first.
                string strSql = string.Format("select id,orderNo,expenseType,convert(numeric(14,2),expenseMoney)as expenseMoney,convert(nvarchar(19),createTime,121) as createTime,expenseRemark from tb_expenseRecords where expenseUser=@expenseUser order by id desc");
                SqlParameter[] parameters = {
									  new SqlParameter("@expenseUser",expenseUser),
					           };

                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, parameters).Tables[0];
            }
            catch{}
            return dt;
        }



        /// <summary>
        /// 新增费用记录
        /// </summary>
        /// <param name="expenseRecords"></param>
        /// <returns></returns>
        public bool AddExpenseRecords(ExpenseRecords expenseRecords)
        {
            bool flag = false;
            try
            {
                // Only these five values are passed to the procedure, and createTime is not sent
                // from here.
                SqlParameter[] parameters = {
									    new SqlParameter("@orderNo",expenseRecords.OrderNo),
                                        new SqlParameter("@expenseUser",expenseRecords.ExpenseUser),
                                       new SqlParameter("@expenseType",expenseRecords.ExpenseType),
                                        new SqlParameter("@expenseMoney",expenseRecords.ExpenseMoney),
                                        new SqlParameter("@expenseRemark",expenseRecords.ExpenseRemark)
					                };
                // Success depends on the procedure reporting affected rows. ExecuteNonQuery
                // returns -1 when row counts are turned off, and that leaves the result false even
                // if the insert ran.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_expenseRecordsAdd", parameters) > 0)
                {
                    flag = true;
                }
            }
            catch { }
            return flag;
        }


        /// <summary>
        /// 删除费用记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteExpenseRecords(int id)
        {
            bool flag = false;
            try
            {
                string strSql = string.Format("delete from tb_expenseRecords where id=@id");
                SqlParameter[] parameters = {
					  new SqlParameter("@id",id)

					           };

                // Removes by id alone, and returns false when no row has that id.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, parameters) > 0) flag = true;
            }
            catch { }
            return flag;
        }
    }
}
