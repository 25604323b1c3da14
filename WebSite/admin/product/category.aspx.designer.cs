namespace WebSite.admin.product
{
    public partial class category
    {
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
