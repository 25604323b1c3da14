namespace WebSite.cn
{
    public partial class ValidateCard
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::WebSite.cn.head head_1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::WebSite.cn.leftimg leftimg_1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLogin;
        protected global::System.Web.UI.WebControls.TextBox txtCardCode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox txtValidate;
        protected global::System.Web.UI.WebControls.Image Image1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Button txtSubmit;
        protected global::WebSite.cn.bottom bottom_1;
    }
}
