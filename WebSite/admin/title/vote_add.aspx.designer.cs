namespace WebSite.admin.title
{
    public partial class vote_add
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputText vote;
        protected global::System.Web.UI.HtmlControls.HtmlInputText time1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText time2;
        protected global::System.Web.UI.WebControls.CheckBox isselect;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
