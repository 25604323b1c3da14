namespace WebSite.admin.inc
{
    /// <summary>
    /// 同 WebSite.re
    /// </summary>
    public class re : WebSite.re
    {
    }
}
