/*
 * Records that a user browsed a goods item by inserting one row into tb_userBrowse through
 * SqlHelper, returning true on success and false on any exception.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    public class UserBrowseService
    {
        #region AddUserBrowse
        public bool AddUserBrowse(UserBrowse userBrowse)
        {
            bool result = false;
            try
            {
                // user is bracketed because it is a reserved word in T-SQL. Every call inserts a
                // fresh row, with no check for an earlier visit.
                string sql = string.Format("insert into tb_userBrowse([user],goods) values(@user,@goods)");
                SqlParameter[] parm = {
                     new SqlParameter("@user",userBrowse.User),
                     new SqlParameter("@goods",userBrowse.Goods)
                };
                int i = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm));
                if (i > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        #endregion
    }
}
