namespace Web.backstage
{
    public partial class login
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUserName;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtUserPwd;
        protected global::System.Web.UI.WebControls.Button btnLogin;
    }
}
