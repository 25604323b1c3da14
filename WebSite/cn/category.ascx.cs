namespace WebSite.cn
{
    /// <summary>
    /// 前台商品分类
    /// </summary>
    public partial class category : System.Web.UI.UserControl
    {
    }
}
