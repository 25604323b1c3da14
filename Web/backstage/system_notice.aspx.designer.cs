namespace Web.backstage
{
    public partial class system_notice
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtaNoticeTitle;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUrl;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsShow1;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsShow0;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
