namespace Web.backstage
{
    public partial class frend_link
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtLinkName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtLinkUrl;
        protected global::System.Web.UI.HtmlControls.HtmlImage imgLogo;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile fileLinkLogo;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSortOrder;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
