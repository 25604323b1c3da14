namespace Web.backstage
{
    public partial class user_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater rptUser;
        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
