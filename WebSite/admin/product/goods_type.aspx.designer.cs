namespace WebSite.admin.product
{
    public partial class goods_type
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel Panel5;
        protected global::System.Web.UI.WebControls.DataList DataList1;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile File8;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
