namespace Web.backstage
{
    public partial class right
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spLocalAddr;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spServerName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spNetCLR;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spOSVersion;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spServerSoftware;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spServerPort;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spHttpHost;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spAcceptLanguage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spUserAgnet;
    }
}
