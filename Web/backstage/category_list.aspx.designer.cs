namespace Web.backstage {
    public partial class category_list {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater rptCategory;
        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
