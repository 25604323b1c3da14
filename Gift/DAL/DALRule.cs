using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace Gift.DAL
{
    /// <summary>
    /// 权限（表 tbRule：level 0 为权限组，level 1 为权限，parentID 为所属组）
    /// </summary>
    public class DALRule
    {
        public DataSet GetListByLevel(int level)
        {
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select ruleID,parentID,Name,Description from tbRule where level=@level order by ruleID",
                new SqlParameter("@level", level));
        }

        /// <summary>
        /// 管理员是否拥有该权限
        /// </summary>
        public bool GetRule(int ruleId, int adminId)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, "select count(*) from tbUserRuleRef where RuleId=@RuleId and AdminId=@AdminId",
                new SqlParameter("@RuleId", ruleId), new SqlParameter("@AdminId", adminId))) > 0;
        }
    }
}
