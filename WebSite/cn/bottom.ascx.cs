namespace WebSite.cn
{
    /// <summary>
    /// 前台页脚
    /// </summary>
    public partial class bottom : System.Web.UI.UserControl
    {
    }
}
