namespace Web.backstage
{
    public partial class goods_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button btnExport;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile fileExcel;
        protected global::System.Web.UI.WebControls.Button btnImport;
        protected global::System.Web.UI.WebControls.Repeater rptGoods;
        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
