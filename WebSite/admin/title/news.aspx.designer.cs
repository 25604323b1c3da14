namespace WebSite.admin.title
{
    public partial class news
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList typeid;
        protected global::System.Web.UI.HtmlControls.HtmlInputText keyword;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.Label LblRecordCount;
        protected global::System.Web.UI.WebControls.Label LblCurrentIndex;
        protected global::System.Web.UI.WebControls.Label LblPageCount;
        protected global::System.Web.UI.WebControls.LinkButton btnFirst;
        protected global::System.Web.UI.WebControls.LinkButton btnPrev;
        protected global::System.Web.UI.WebControls.LinkButton btnNext;
        protected global::System.Web.UI.WebControls.LinkButton btnLast;
        protected global::System.Web.UI.WebControls.DropDownList ddlCurrentPage;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
    }
}
