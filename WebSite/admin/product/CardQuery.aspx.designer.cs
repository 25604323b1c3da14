namespace WebSite.admin.product
{
    public partial class CardQuery
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputText cardcode;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
