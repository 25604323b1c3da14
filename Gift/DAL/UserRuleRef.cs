using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace Gift.DAL
{
    /// <summary>
    /// 管理员所拥有的权限（表 tbUserRuleRef，权限见 tbRule）
    /// </summary>
    public class UserRuleRef
    {
        /// <summary>
        /// 管理员的权限列表：ruleID、Name（ERule 成员名）、Description
        /// </summary>
        public DataSet GetListByAdminId(int adminId)
        {
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select r.ruleID,r.Name,r.Description from tbUserRuleRef u join tbRule r on r.ruleID=u.RuleId where u.AdminId=@AdminId order by r.ruleID",
                new SqlParameter("@AdminId", adminId));
        }

        /// <summary>
        /// 以逗号分隔的权限编号取代管理员的权限（0 不是权限）
        /// </summary>
        public void Save(int adminId, string ruleIds)
        {
            string sql = "delete from tbUserRuleRef where AdminId=@AdminId;";
            foreach (string id in ruleIds.Split(','))
            {
                int ruleId;
                if (int.TryParse(id, out ruleId) && ruleId > 0)
                    sql += "insert into tbUserRuleRef(AdminId,RuleId) values(@AdminId," + ruleId + ");";
            }
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, new SqlParameter("@AdminId", adminId));
        }
    }
}
