namespace WebSite.admin.product
{
    public partial class goods_add08
    {
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
