namespace WebSite.admin
{
    public partial class left
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trProductManager;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddNewProduct;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trProductList;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddProductClass;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trProuctClass;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddProductBrand;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trProductBrand;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trUserCommemnt;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trProductDefaultParament;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trProductRecycle;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trPromoteManager;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddProfessionAreaType;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trProfessionAreaTypeManager;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddPromoteProduct;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trPromoteProductManager;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trOrderManager;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddOrder;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trOrderProcess;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trOrderQuery;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trOrderCancel;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trCompainList;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trCompainType;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trCardManager;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddCard;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trOpenCardManger;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trCardQuery;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trCardType;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trReporStat;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trArticleManager;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddArticleClass;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trArticleClass;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddArticle;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trArticleList;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trUserManager;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddUser;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trUserList;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trUserLeaveWord;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trLeaveWordType;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trSystemConfiguration;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trStoreConfiguration;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trFlashConfiguration;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddMenu;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trSelfConfigurationMenu;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddMessage;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trMessageManager;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trDefaultBulletion;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trProfessionArea;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trCompanyManger;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddCompany;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trCompanyList;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAdminManager;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAddAdmin;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAdminList;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr1;
    }
}
