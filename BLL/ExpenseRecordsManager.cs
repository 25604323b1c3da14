using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 消费记录实例业务类
    /// </summary>
    public class ExpenseRecordsManager
    {
        /// <summary>
        /// 依据用户获取消费记录实例
        /// </summary>
        /// <param name="expenseUser">消费用户</param>
        /// <returns>消费记录实例</returns>
        public DataTable GetExpenseRecordsByUser(int expenseUser)
        {
            // Records are read per user id. This class has add and delete, but no modify.
            return new ExpenseRecordsService().GetExpenseRecordsByUser(expenseUser);
        }

        /// <summary>
        /// 添加消费记录实例
        /// </summary>
        /// <param name="expenseRecords">消费记录实例</param>
        /// <returns>bool值</returns>
        public bool AddExpenseRecords(ExpenseRecords expenseRecords)
        {
            return new ExpenseRecordsService().AddExpenseRecords(expenseRecords);
        }

        /// <summary>
        /// 删除消费记录
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteExpenseRecords(int id)
        {
            // Deletes one record by its own id, not by user.
            return new ExpenseRecordsService().DeleteExpenseRecords(id);
        }
    }
}
