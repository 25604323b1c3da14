namespace Maticsoft.Common
{
    /// <summary>
    /// 同 WebSite.info
    /// </summary>
    public class info : WebSite.info
    {
    }
}
