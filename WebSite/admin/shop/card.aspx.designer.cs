namespace WebSite.admin.shop
{
    public partial class card
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
