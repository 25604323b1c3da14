namespace WebSite.admin.link
{
    public partial class addlink
    {
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile file1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox linkfile;
        protected global::System.Web.UI.WebControls.TextBox linkurl;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow smallfile;
        protected global::System.Web.UI.WebControls.TextBox txtCn;
        protected global::System.Web.UI.WebControls.TextBox txtOrder;
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
