namespace WebSite.cn
{
    public partial class forget
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected head head_1;
        protected global::System.Web.UI.HtmlControls.HtmlForm forma;
        protected global::System.Web.UI.WebControls.Button btnContinue;
        protected bottom bottom_1;
    }
}
