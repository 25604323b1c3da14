namespace WebSite.admin.member
{
    public partial class users_address
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
