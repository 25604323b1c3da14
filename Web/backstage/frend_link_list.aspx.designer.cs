namespace Web.backstage
{
    public partial class frend_link_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Repeater rptFrendLink;

        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
