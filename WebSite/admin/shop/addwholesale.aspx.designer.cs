namespace WebSite.admin.shop
{
    public partial class addwholesale
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText keyname;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
        protected global::System.Web.UI.WebControls.DropDownList proname;
        protected global::System.Web.UI.WebControls.DataList DataList1;
        protected global::System.Web.UI.WebControls.CheckBox visible;
        protected global::System.Web.UI.WebControls.Panel Panel5;
        protected global::System.Web.UI.WebControls.DataList DataList2;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
