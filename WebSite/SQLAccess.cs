using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;

namespace WebSite
{
    /// <summary>
    /// 页面的 SQL 访问：经由 SqlHelper，连接串为 web.config 的 SqlConnectionString
    /// </summary>
    public class SQLAccess
    {
        /// <summary>
        /// 执行查询，返回数据集
        /// </summary>
        public static DataSet GreatDs(string sql)
        {
            return SqlHelper.ExecuteDataset(Gift.DAL.SqlConnectionString.conn, CommandType.Text, sql);
        }

        /// <summary>
        /// 执行 SQL（可为以分号分隔的多条），返回受影响的行数
        /// </summary>
        public static int DoSql(string sql)
        {
            return SqlHelper.ExecuteNonQuery(Gift.DAL.SqlConnectionString.conn, CommandType.Text, sql);
        }

        /// <summary>
        /// 不显示的语言的编号（连在一起）
        /// </summary>
        public static string languages(string s)
        {
            return LanguageIds("visible=0");
        }

        /// <summary>
        /// 默认语言的编号
        /// </summary>
        public static string languagesa(string s)
        {
            return LanguageIds("istrue=1");
        }

        private static string LanguageIds(string where)
        {
            string ids = "";
            foreach (DataRow dr in GreatDs("select languageid from DB_Language where " + where + " order by languageid").Tables[0].Rows)
                ids += dr["languageid"].ToString();
            return ids;
        }

        /// <summary>
        /// BaseAdmin 的 SQLAccess 成员：同上，以实例调用
        /// </summary>
        public class Instance
        {
            public DataSet GreatDs(string sql)
            {
                return SQLAccess.GreatDs(sql);
            }

            public int DoSql(string sql)
            {
                return SQLAccess.DoSql(sql);
            }
        }
    }
}
