namespace Web.backstage
{
    public partial class delivery_way_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater rptDeliveryWay;
        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
