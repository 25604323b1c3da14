namespace WebSite.cn
{
    /// <summary>
    /// 前台页头
    /// </summary>
    public partial class head : System.Web.UI.UserControl
    {
    }
}
