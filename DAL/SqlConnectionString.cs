/*
 * Holds the database connection string, read once from the SqlConnectionString app setting when
 * the class is first used.
 */
namespace DAL
{
    public class SqlConnectionString
    {
        #region 数据库连接变量
        public static readonly string conn = System.Configuration.ConfigurationManager.AppSettings["SqlConnectionString"].ToString();
        #endregion

        #region 构造函数
        public SqlConnectionString()
        {

        }
        #endregion

    }

}
