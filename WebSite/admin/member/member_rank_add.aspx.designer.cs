namespace WebSite.admin.member
{
    public partial class member_rank_add
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText rank;
        protected global::System.Web.UI.HtmlControls.HtmlInputText score1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText score2;
        protected global::System.Web.UI.WebControls.CheckBox isshow;
        protected global::System.Web.UI.WebControls.CheckBox ismember;
        protected global::System.Web.UI.HtmlControls.HtmlInputText score3;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
