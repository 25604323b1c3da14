namespace Web.backstage
{
    public partial class custom_navigation_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Repeater rptNavigation;

        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
