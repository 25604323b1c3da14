namespace WebSite.admin.product
{
    public partial class goods_add03
    {
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.DataList DataList1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText proweight1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText proweight2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText proku1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText proku2;
        protected global::System.Web.UI.WebControls.CheckBox proisnew1;
        protected global::System.Web.UI.WebControls.CheckBox proisnew2;
        protected global::System.Web.UI.WebControls.CheckBox proisnew3;
        protected global::System.Web.UI.WebControls.CheckBox proisnew4;
        protected global::System.Web.UI.WebControls.CheckBox proisshow;
        protected global::System.Web.UI.WebControls.CheckBox proisp;
        protected global::System.Web.UI.HtmlControls.HtmlInputText prokey;
        protected global::System.Web.UI.WebControls.TextBox promark;
        protected global::System.Web.UI.HtmlControls.HtmlInputText proorder;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox2;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox3;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox4;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox5;
    }
}
