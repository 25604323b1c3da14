using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Gift.DAL;

namespace Gift.BLL
{
    /// <summary>
    /// 公共业务方法（站点的 re 由此派生）
    /// </summary>
    public class re
    {
        /// <summary>
        /// 表的下一个编号：id 列的最大值加一
        /// </summary>
        public static string maxid(string s, string table, string id)
        {
            return SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, "select isnull(max(" + id + "),0)+1 from " + table).ToString();
        }
    }
}
