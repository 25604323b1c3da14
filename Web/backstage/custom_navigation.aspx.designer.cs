namespace Web.backstage
{
    public partial class custom_navigation
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtTitle;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUrl;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSortOrder;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
