namespace Web.backstage
{
    public partial class applyingfora_job_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater rptApplyingforaJob;
    }
}
