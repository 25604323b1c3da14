namespace WebSite.admin.order
{
    public partial class order_templates
    {
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::CuteEditor.Editor WE_NewsContent;
    }
}
