namespace Web.backstage
{
    public partial class admin
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUserName;

        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtUserPwd;

        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtAgainUserPwd;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtEmail;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtName;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtDepart;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdState1;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdState0;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
