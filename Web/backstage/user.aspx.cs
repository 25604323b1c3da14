using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Web.Old_App_Code;

namespace Web.backstage
{
    public partial class user : System.Web.UI.Page
    {
        /// <summary>
        /// UserRank
        /// </summary>
        protected BLL.UserRankManager urm = new BLL.UserRankManager();
        protected Models.User mUser = new Models.User();
        protected BLL.UserManager um = new BLL.UserManager();
        protected string ot = "";
        protected string registerTime = "";
        protected string registerIP = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["ot"] != null)
                {
                    if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                    {
                        UserBind();
                        ClientScript.RegisterStartupScript(this.GetType(), "sRti", "$(\"#trRegisterTime\").show();$(\"#trRegisterIP\").show();", true);
                    }
                    else
                    {
                        rdState1.Checked = true;
                        ClientScript.RegisterStartupScript(this.GetType(), "sRti", "$(\"#trRegisterTime\").hide();$(\"#trRegisterIP\").hide();", true);
                    }
                }
            }
        }

        /// <summary>
        /// 获得头部
        /// </summary>
        protected StringBuilder GetTitle()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                if (Request.QueryString["ot"] != null && Request.QueryString["id"] != null)
                    result.AppendLine("编辑会员");
                else
                    result.AppendLine("添加会员");
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// UserBind
        /// </summary>
        private void UserBind()
        {
            try
            {
                DataTable dt = um.GetUserById(Convert.ToInt32(Request.QueryString["id"]));
                if (dt.Rows.Count > 0)
                {
                    txtUserName.Value = dt.Rows[0]["userName"].ToString();
                    txtUserName.Attributes.Add("readonly", "readonly");
                    txtEmail.Value = dt.Rows[0]["email"].ToString();
                    txtPayPoints.Value = dt.Rows[0]["payPoints"].ToString();
                    txtMoney.Value = decimal.Round(Convert.ToDecimal(dt.Rows[0]["money"]), 2).ToString();
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script type=\"text/javascript\">selectIsExitItem(\"selectUserRank\",\"" + dt.Rows[0]["userRank"].ToString() + "\");</script>");
                    if (Convert.ToInt32(dt.Rows[0]["state"]) == 1)
                        rdState1.Checked = true;
                    else
                        rdState0.Checked = true;
                    registerTime = dt.Rows[0]["registerTime"].ToString();
                    registerIP = dt.Rows[0]["registerIP"].ToString();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 绑定会员等级
        /// </summary>
        protected StringBuilder UserRankBind()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                DataTable dt = urm.GetAllUserRank();
                foreach (DataRow dr in dt.Rows)
                {
                    if (Convert.ToInt32(dr["isDefault"]) == 1)
                    {
                        result.AppendLine("<option value=\"" + dr["id"].ToString() + "\" selected=\"selected\">" + dr["rankName"].ToString() + "</option>");
                    }
                    else
                    {
                        result.AppendLine("<option value=\"" + dr["id"].ToString() + "\">" + dr["rankName"].ToString() + "</option>");
                    }
                }
                return result;
            }
            catch
            {
                return result;
            }
        }

        /// <summary>
        /// btnSubmit_Click 提交按钮
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string url = HttpContext.Current.Request.Url.PathAndQuery; //当前页面地址
            string userRank = HttpUtility.JavaScriptStringEncode(Request.Form["userRank"]);
            try
            {
                mUser.RankId = Convert.ToInt32(Request.Form["userRank"]);
                if (txtUserPwd.Value != "")
                mUser.UserPwd = new DataEncryption().MD5Encrypt(txtUserPwd.Value);
                mUser.Email = txtEmail.Value;
                mUser.PayPoints = Convert.ToInt32(txtPayPoints.Value);
                mUser.Money = Convert.ToDecimal(txtMoney.Value);
                mUser.State = Convert.ToInt32(Request.Form["state"]);
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                {
                    mUser.Id = Convert.ToInt32(Request.QueryString["id"]);
                    if (um.ModifyUser(mUser))
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>" + "alert(\"更新成功！\");" + "location.href=\"user_list.aspx\";" + "</script>");
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>" + "selectIsExitItem(\"selectUserRank\",\"" + userRank + "\");" + "alert(\"更新失败！\");" + "</script>");
                }
                else
                {
                    mUser.UserName = txtUserName.Value;
                    mUser.RegisterIP = new ClinetMAC().GetIPAddress();
                    mUser.LanguageVersion = Session["language_version"].ToString();
                    if (um.AddUser(mUser))
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>" + "alert(\"添加成功！\");" + "location.href=\"user_list.aspx\";" + "</script>");
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>" + "selectIsExitItem(\"selectUserRank\",\"" + userRank + "\");" + "alert(\"添加失败！\");" + "</script>");
                }
            }
            catch
            {
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>" + "selectIsExitItem(\"selectUserRank\",\"" + userRank + "\");" + "alert(\"更新失败！\");" + "</script>");
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>" + "selectIsExitItem(\"selectUserRank\",\"" + userRank + "\");" + "alert(\"添加失败！\");" + "</script>");
            }
        }
    }
}
