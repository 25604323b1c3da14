namespace Web.backstage
{
    public partial class logistics_company_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater rptLogisticsCompany;
        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
