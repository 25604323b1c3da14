namespace WebSite.admin.title
{
    public partial class addnews
    {
        protected global::System.Web.UI.WebControls.DropDownList typeid;
        protected global::System.Web.UI.HtmlControls.HtmlInputText newsname;
        protected global::System.Web.UI.WebControls.CheckBox visible;
        protected global::System.Web.UI.WebControls.RadioButtonList ishot;
        protected global::System.Web.UI.HtmlControls.HtmlInputText author;
        protected global::System.Web.UI.HtmlControls.HtmlInputText email;
        protected global::System.Web.UI.HtmlControls.HtmlInputText keys;
        protected global::System.Web.UI.HtmlControls.HtmlInputText newsurl;
        protected global::System.Web.UI.WebControls.TextBox newsfile;
        protected global::System.Web.UI.HtmlControls.HtmlInputText newsfileurl;
        protected global::System.Web.UI.WebControls.CheckBox isnew;
        protected global::System.Web.UI.HtmlControls.HtmlInputText newsorder;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile file1;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
