namespace WebSite.admin.product
{
    public partial class category_add
    {
        protected global::System.Web.UI.WebControls.DropDownList typeidc;
        protected global::System.Web.UI.HtmlControls.HtmlInputText classname;
        protected global::System.Web.UI.HtmlControls.HtmlInputText classorder;
        protected global::System.Web.UI.HtmlControls.HtmlInputText classpcs;
        protected global::System.Web.UI.HtmlControls.HtmlInputText classkey;
        protected global::System.Web.UI.WebControls.TextBox classpic;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile file1;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox2;
        protected global::CuteEditor.Editor WE_NewsContent;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
