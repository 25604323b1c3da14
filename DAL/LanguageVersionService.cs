using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;

namespace DAL
{
    /// <summary>
    /// 语言版本数据库访问类
    /// </summary>
    public class LanguageVersionService
    {
        /// <summary>
        /// 获取全部语言版本
        /// </summary>
        public DataTable GetLanguageVersionAll()
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "select id,versionDescribe,versionLogo from tb_languageVersion order by id";
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql).Tables[0];
            }
            catch
            {

            }
            return dt;
        }
    }
}
