namespace WebSite.cn
{
    public partial class ProfessionArea
    {
        protected global::WebSite.cn.category category_1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLogin;
        protected global::System.Web.UI.WebControls.TextBox txtCardCode;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::System.Web.UI.WebControls.TextBox txtValidate;
        protected global::System.Web.UI.WebControls.LinkButton lbtnExit;
        protected global::System.Web.UI.WebControls.Label lblMoneyMessage;
        protected global::CustomList.CustomList productsList;
    }
}
