namespace Web.backstage
{
    public partial class user_rank_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater rptUserRank;
        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
