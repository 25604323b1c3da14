namespace Web.backstage {
    public partial class left {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button btnExit;
    }
}
