namespace WebSite.cn
{
    public partial class products_detfrm1
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
