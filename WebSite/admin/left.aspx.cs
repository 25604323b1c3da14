using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Gift.Model.ENUM;
using Gift.DAL;
using Gift.Model;

namespace WebSite.admin
{
    public partial class left : BaseAdmin
    {
        /// <summary>
        /// Typed view of the running application object. The cast throws InvalidCastException if
        /// Context.ApplicationInstance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Replaces any inherited Profile with one typed as DefaultProfile. The cast throws if the
        /// context profile is of another type.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }
        readonly adminlogin theAdminLogin = new adminlogin();

        readonly UserRuleRef theUserRuleRef=new UserRuleRef();
        readonly dalCompany theCompany = new dalCompany();
        readonly DALRule theRule = new DALRule();
        public string display1 = "";
        /// <summary>
        /// Redirects window.top, not just this frame, so the whole admin window goes to the login
        /// page when the session has no admin name.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='login.aspx';</script>");
            }
            else
            {
                // Menu rows are set only on the first request. Postbacks do not re-run the rule
                // check.
                if (!IsPostBack)
                {
                    ValidateLoginRule();
                }
            }
        }
        /// <summary>
        /// Decides which menu rows this admin sees. An admin linked to a company gets only the card
        /// rows, and the rule table is not consulted. Any other admin gets one item row and its
        /// group header row for each granted rule. Rows that no rule touches keep the visibility
        /// the markup gives them.
        /// </summary>
        private void ValidateLoginRule()
        {
            // The session holds the admin's name, and the numeric id is looked up from it. Both
            // lookups below depend on that id.
            int adminId = theAdminLogin.GetIdByName(Session["Adminlogin"].ToString());
            var c = theCompany.GetModelByAdminId(adminId);
            if (c != null)
            {
                // CompanyId is inherited and stored as a string. It is set only on this
                // company-admin path.
                CompanyId = c.Id.ToString();
                trOpenCardManger.Visible = true;
                trCardManager.Visible = true;
            }
            else
            {

                // A null DataSet or one with no tables leaves every row at its markup default.
                // Only the first table is read.
                DataSet ds = theUserRuleRef.GetListByAdminId(adminId);
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Parsing ignores case. A Name that matches no ERule member throws
                        // ArgumentException and aborts the page. A member with no case below falls
                        // to default and shows nothing. Duplicate rule rows just set the same
                        // flags again. Several rules share one group header, so a header shows if
                        // any of its items does.
                        switch ((ERule)Enum.Parse(typeof(ERule), dr["Name"].ToString(), true))
                        {
                            case ERule.Admin_Add:
                                trAddAdmin.Visible = true;
                                trAdminManager.Visible = true;
                                break;
                            case ERule.Article_Add_Article:
                                trAddArticle.Visible = true;
                                trArticleManager.Visible = true;
                                break;
                            case ERule.Article_Add_Article_Class:
                                trAddArticleClass.Visible = true;
                                trArticleManager.Visible = true;
                                break;
                            case ERule.Company_Add:
                                trAddCompany.Visible = true;
                                trCompanyManger.Visible = true;
                                break;
                            case ERule.Card_Add_Card:
                                trAddCard.Visible = true;
                                trCardManager.Visible = true;
                                break;
                            case ERule.System_Add_Ctl:
                                trAddMenu.Visible = true;
                                trSystemConfiguration.Visible = true;
                                break;
                            case ERule.System_Add_Messaage:
                                trAddMessage.Visible = true;
                                trSystemConfiguration.Visible = true;
                                break;
                            case ERule.Product_Product_Add:
                                trAddNewProduct.Visible = true;
                                trProductManager.Visible = true;
                                break;
                            case ERule.Order_Order_Add:
                                trAddOrder.Visible = true;
                                trOrderManager.Visible = true;
                                break;
                            case ERule.Product_Brand_Add:
                                trAddProductBrand.Visible = true;
                                trProductManager.Visible = true;
                                break;
                            case ERule.Product_Class_Add:
                                trAddProductClass.Visible = true;
                                trProductManager.Visible = true;
                                break;
                            case ERule.Recommand_ProfessionArea_Type_Add:
                                trAddProfessionAreaType.Visible = true;
                                trPromoteManager.Visible = true;
                                break;
                            case ERule.Recommand_ProfessionArea_Add:
                                trAddPromoteProduct.Visible = true;
                                trPromoteManager.Visible = true;
                                break;
                            case ERule.User_Add:
                                trAddUser.Visible = true;
                                trUserManager.Visible = true;
                                break;
                            case ERule.User_Look:
                                trAdminList.Visible = true;
                                trAdminManager.Visible = true;
                                break;
                            case ERule.Article_Look_Article_Class:
                                trArticleClass.Visible = true;
                                trArticleManager.Visible = true;
                                break;
                            case ERule.Article_Look_Article:
                                trArticleList.Visible = true;
                                trArticleManager.Visible = true;
                                break;
                            case ERule.MakeOver_Look:
                                trCompainList.Visible = true;
                                trOrderManager.Visible = true;
                                break;
                            case ERule.MakeOver_Look_Type:
                                trCompainType.Visible = true;
                                trOrderManager.Visible = true;
                                break;
                            case ERule.Company_Look:
                                trCompanyList.Visible = true;
                                trCompanyManger.Visible = true;
                                break;
                            case ERule.Configuration_BidMessage:
                                trDefaultBulletion.Visible = true;
                                trSystemConfiguration.Visible = true;
                                break;
                            case ERule.Configuration_FlaPlayer:
                                trFlashConfiguration.Visible = true;
                                trSystemConfiguration.Visible = true;
                                break;
                            case ERule.User_Add_LeaveWord_Type:
                                trLeaveWordType.Visible = true;
                                trUserManager.Visible = true;
                                break;
                            // This rule and Statistical_Query show only their item row, with no
                            // group header row.
                            case ERule.System_Look_Message:
                                trMessageManager.Visible = true;
                                break;
                            case ERule.Card_Look_Card:
                                trOpenCardManger.Visible = true;
                                trCardManager.Visible = true;
                                break;
                            case ERule.Order_Look_Processed:
                                trOrderProcess.Visible = true;
                                trOrderManager.Visible = true;
                                break;
                            case ERule.Order_Look:
                                trOrderQuery.Visible = true;
                                trOrderManager.Visible = true;
                                break;
                            case ERule.Product_Brand_Look:
                                trProductBrand.Visible = true;
                                trProductManager.Visible = true;
                                break;
                            case ERule.Product_Class_Look:
                                trProuctClass.Visible = true;
                                trProductManager.Visible = true;
                                break;
                            case ERule.Product_Default_Param_Look:
                                trProductDefaultParament.Visible = true;
                                trProductManager.Visible = true;
                                break;
                            case ERule.Product_Product_Look:
                                trProductList.Visible = true;
                                trProductManager.Visible = true;
                                break;
                            case ERule.Product_Recyle_Manage:
                                trProductRecycle.Visible = true;
                                trProductManager.Visible = true;
                                break;
                            case ERule.Recommand_ProfessionArea_Type_Look:
                                trProfessionAreaTypeManager.Visible = true;
                                trPromoteManager.Visible = true;
                                break;
                            case ERule.Recommand_ProfessionArea_Look:
                                trPromoteProductManager.Visible = true;
                                trPromoteManager.Visible = true;
                                break;
                            case ERule.Statistical_Query:
                                trReporStat.Visible = true;
                                break;
                            case ERule.System_Set_DefaultRule:
                                trSelfConfigurationMenu.Visible = true;
                                trSystemConfiguration.Visible = true;
                                break;
                            case ERule.System_Set_Mend:
                                trStoreConfiguration.Visible = true;
                                trSystemConfiguration.Visible = true;
                                break;
                            case ERule.Product_Comment:
                                trUserCommemnt.Visible = true;
                                trProductManager.Visible = true;
                                break;
                            case ERule.User_Look_MendWord:
                                trUserLeaveWord.Visible = true;
                                trUserManager.Visible = true;
                                break;
                            case ERule.User_Look_User:
                                trUserList.Visible = true;
                                trUserManager.Visible = true;
                                break;
                            case ERule.Card_Type:
                                trCardManager.Visible = true;
                                trCardType.Visible = true;
                                break;
                            case ERule.System_ProfessionArea:
                                trSystemConfiguration.Visible = true;
                                trProfessionArea.Visible = true;
                                break;
                            case ERule.Card_Query:
                                trCardManager.Visible = true;
                                trCardQuery.Visible = true;
                                break;
                            case ERule.Order_Cancel:
                                trOrderCancel.Visible = true;
                                trOrderManager.Visible = true;
                                break;
                            default:
                                break;
                        }
                    }
                }

            }
        }
    }
}
