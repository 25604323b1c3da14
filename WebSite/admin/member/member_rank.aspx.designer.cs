namespace WebSite.admin.member
{
    public partial class member_rank
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
