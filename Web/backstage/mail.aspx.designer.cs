namespace Web.backstage
{
    public partial class mail
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFromAddress;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFromName;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtMailDomain;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtMailDomainPort;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtMailServerUserName;

        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtMailServerPassWord;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsEnabled1;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsEnabled0;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtMailTo;

        protected global::System.Web.UI.WebControls.Button btnSendMail;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
