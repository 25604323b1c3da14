namespace WebSite.admin.product
{
    public partial class goodsprice
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList typeid;
        protected global::System.Web.UI.WebControls.DropDownList propinpai;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
        protected global::System.Web.UI.HtmlControls.HtmlTable tables;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
