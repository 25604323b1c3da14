namespace WebSite.admin.product
{
    public partial class OpenCard
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText cardcodeFrom;
        protected global::System.Web.UI.HtmlControls.HtmlInputText cardcodeTo;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdCompany;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdCompanySelect;
        protected global::System.Web.UI.WebControls.DropDownList ddlCompany0;
        protected global::System.Web.UI.WebControls.DropDownList ddlStates;
        protected global::System.Web.UI.WebControls.DropDownList ddlProfessionAreaType;
        protected global::System.Web.UI.WebControls.DropDownList ddlCardType;
        protected global::System.Web.UI.WebControls.ImageButton ibtnSearch;
        protected global::System.Web.UI.WebControls.ImageButton ibtnExport;
        protected global::System.Web.UI.WebControls.ImageButton ibtnStoreOut;
        protected global::System.Web.UI.WebControls.ImageButton btnExport0;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.ImageButton ibtnOpenCard;
        protected global::System.Web.UI.WebControls.Label LblRecordCount;
        protected global::System.Web.UI.WebControls.Label LblCurrentIndex;
        protected global::System.Web.UI.WebControls.Label LblPageCount;
        protected global::System.Web.UI.WebControls.LinkButton btnFirst;
        protected global::System.Web.UI.WebControls.LinkButton btnPrev;
        protected global::System.Web.UI.WebControls.LinkButton btnNext;
        protected global::System.Web.UI.WebControls.LinkButton btnLast;
        protected global::System.Web.UI.WebControls.DropDownList ddlCurrentPage;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdUpdateCompany;
        protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
        protected global::System.Web.UI.WebControls.ImageButton ibtnUpdateCompany;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdExport;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.ImageButton ibtnInport;
        protected global::System.Web.UI.WebControls.DropDownList ddlStates0;
        protected global::System.Web.UI.WebControls.ImageButton ibtnOpenCard0;
    }
}
