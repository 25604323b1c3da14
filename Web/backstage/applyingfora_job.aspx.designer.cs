namespace Web.backstage
{
    public partial class applyingfora_job
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
