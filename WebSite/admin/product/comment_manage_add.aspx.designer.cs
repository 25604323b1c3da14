namespace WebSite.admin.product
{
    public partial class comment_manage_add
    {
        protected global::System.Web.UI.WebControls.Label member;
        protected global::System.Web.UI.WebControls.Label pro;
        protected global::System.Web.UI.WebControls.Label updatetime;
        protected global::System.Web.UI.WebControls.Label title;
        protected global::System.Web.UI.WebControls.Label content;
        protected global::System.Web.UI.WebControls.Label score;
        protected global::System.Web.UI.WebControls.Label ipadd;
        protected global::System.Web.UI.WebControls.TextBox replays;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
