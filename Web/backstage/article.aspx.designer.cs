namespace Web.backstage
{
    public partial class article
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtArticleTilte;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAuthor;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsShow1;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsShow0;
        protected global::FredCK.FCKeditorV2.FCKeditor fckArticleContent;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtKeywords;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtaDescription;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
