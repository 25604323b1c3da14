namespace WebSite.admin.product
{
    public partial class goods_batch_select
    {
        protected global::System.Web.UI.WebControls.DropDownList typeid;
        protected global::System.Web.UI.WebControls.DropDownList propinpai;
        protected global::System.Web.UI.WebControls.RadioButton Radio1;
        protected global::System.Web.UI.WebControls.RadioButton Radio2;
        protected global::System.Web.UI.WebControls.RadioButton Radio3;
        protected global::System.Web.UI.WebControls.RadioButton Radio4;
        protected global::System.Web.UI.WebControls.TextBox cardcodes;
        protected global::System.Web.UI.WebControls.ListBox lbLeft;
        protected global::System.Web.UI.WebControls.ListBox lbRight;
    }
}
