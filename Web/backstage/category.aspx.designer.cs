namespace Web.backstage
{
    public partial class category
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblParentCategory;
        protected System.Web.UI.HtmlControls.HtmlInputText txtCategoryName;
        protected System.Web.UI.HtmlControls.HtmlInputText txtSortOrder;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsShow1;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsShow0;
        protected System.Web.UI.HtmlControls.HtmlInputText txtKeywords;
        protected System.Web.UI.HtmlControls.HtmlTextArea txtaDescription;
        protected System.Web.UI.WebControls.Button btnSubmit;
    }
}
