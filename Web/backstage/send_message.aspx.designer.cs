namespace Web.backstage
{
    public partial class send_message
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddressee;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtTitle;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtaContent;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
