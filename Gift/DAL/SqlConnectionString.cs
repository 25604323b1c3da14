namespace Gift.DAL
{
    /// <summary>
    /// 数据库连接（web.config 的 appSettings["SqlConnectionString"]）
    /// </summary>
    public class SqlConnectionString
    {
        #region 数据库连接变量
        public static readonly string conn = System.Configuration.ConfigurationManager.AppSettings["SqlConnectionString"];
        #endregion
    }
}
