namespace WebSite.admin.product
{
    public partial class goods_add04
    {
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.DataList DataList1;
    }
}
