namespace Web.backstage
{
    public partial class order
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblOrderNo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblCreateTime;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblGoodsTotal;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblOrderTotal;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selectPayment;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selectPayStatus;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selectDeliveryStatus;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtDeliveryMoney;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selectOrderStatus;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtPresentedIntegra;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanPostscript;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spOrderRemark;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtConsignee;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAddress;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtZipCode;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtTelephone;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtMobile;
        protected global::System.Web.UI.WebControls.Repeater rptOrderGoodsEntitys;
        protected global::System.Web.UI.WebControls.Button btnSubmit1;
    }
}
