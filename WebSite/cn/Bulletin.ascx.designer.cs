namespace WebSite.cn
{
    public partial class Bulletin
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
