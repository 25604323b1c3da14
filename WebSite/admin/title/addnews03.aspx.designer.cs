namespace WebSite.admin.title
{
    public partial class addnews03
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList typeid;

        protected global::System.Web.UI.HtmlControls.HtmlInputText keyname;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton2;

        protected global::System.Web.UI.WebControls.ListBox lbLeft;

        protected global::System.Web.UI.WebControls.Button btnToAllRight;

        protected global::System.Web.UI.WebControls.Button btnToRight;

        protected global::System.Web.UI.WebControls.Button btnToLeft;

        protected global::System.Web.UI.WebControls.Button btnToAllLeft;

        protected global::System.Web.UI.WebControls.ListBox lbRight;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
