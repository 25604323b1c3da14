namespace WebSite.admin.pay
{
    public partial class payment
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
