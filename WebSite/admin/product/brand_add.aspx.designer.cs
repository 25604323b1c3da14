namespace WebSite.admin.product
{
    public partial class brand_add
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow cn;
        protected global::System.Web.UI.HtmlControls.HtmlInputText pinpainame;
        protected global::System.Web.UI.HtmlControls.HtmlInputText pinpaiurl;
        protected global::System.Web.UI.WebControls.TextBox pinpailogo;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile file1;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow cnco;
        protected global::System.Web.UI.WebControls.TextBox pinpaicontent;
        protected global::System.Web.UI.HtmlControls.HtmlInputText pinpaiorder;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox2;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
