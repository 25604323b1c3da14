namespace WebSite.admin.product
{
    public partial class goods_add07
    {
        protected global::System.Web.UI.WebControls.ListBox lbLeft;
        protected global::System.Web.UI.WebControls.ListBox lbRight;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText keyname;
    }
}
