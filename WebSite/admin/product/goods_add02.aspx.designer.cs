namespace WebSite.admin.product
{
    public partial class goods_add02
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::CuteEditor.Editor Editor1;
        protected global::CuteEditor.Editor WE_NewsContent;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
