namespace WebSite.cn
{
    public partial class forget1
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::WebSite.cn.head head_1;
        protected global::WebSite.cn.bottom bottom_1;
    }
}
