using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;

namespace Gift.DAL
{
    /// <summary>
    /// 投诉类别（表 tbCompain）
    /// </summary>
    public class DALCompain
    {
        /// <summary>
        /// 投诉类别列表（CompainId、CompainName），where 为条件，可空
        /// </summary>
        public DataSet GetList(string where)
        {
            string sql = "select CompainId,CompainName from tbCompain";
            if (where != null && where.Trim() != "")
                sql += " where " + where;
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql + " order by CompainId");
        }
    }
}
