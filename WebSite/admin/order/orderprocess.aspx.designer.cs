namespace WebSite.admin.order
{
    public partial class orderprocess
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputText ordercode;
        protected global::System.Web.UI.HtmlControls.HtmlInputText product;
        protected global::System.Web.UI.HtmlControls.HtmlInputText states;
        protected global::System.Web.UI.HtmlControls.HtmlInputText sendDateFrom;
        protected global::System.Web.UI.HtmlControls.HtmlInputText sendDateTo;
        protected global::System.Web.UI.WebControls.DropDownList ddlProductType;
        protected global::System.Web.UI.WebControls.DropDownList ddlProfessionAreaType;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.Label LblCurrentIndex;
        protected global::System.Web.UI.WebControls.Label LblPageCount;
        protected global::System.Web.UI.WebControls.Label LblRecordCount;
        protected global::System.Web.UI.WebControls.LinkButton btnFirst;
        protected global::System.Web.UI.WebControls.LinkButton btnPrev;
        protected global::System.Web.UI.WebControls.LinkButton btnNext;
        protected global::System.Web.UI.WebControls.LinkButton btnLast;
        protected global::System.Web.UI.WebControls.DropDownList ddlCurrentPage;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton5;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton6;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    }
}
