namespace WebSite.admin
{
    /// <summary>
    /// 应用程序类：Global.asax 由此派生，故 WebSite.global_asax 与 WebSite.admin.global_asax 都可转换
    /// </summary>
    public class global_asax : WebSite.global_asax
    {
    }
}
