namespace Web.backstage
{
    public partial class goods_add
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtGoodsName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtGoodsNo;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtOrigin;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsBest1;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsBest0;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsNew1;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsNew0;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsTopSelling1;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsTopSelling0;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsShelves1;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsShelves0;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsPromote1;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsPromote0;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsUserDiscount1;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsUserDiscount0;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cbIsOrderFromFreight;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cbIsDiscount;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cbIsTotalReduce;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cbIsGifts;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cbIsSendIntegral;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsFromFreight1;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rdIsFromFreight0;
        protected global::FredCK.FCKeditorV2.FCKeditor fckGoodsRemark;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtKeywords;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtaDescription;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
