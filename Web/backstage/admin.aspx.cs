/*
 * Renders and handles the add/edit form for an administrator account in the backstage area.
 * Page_Load sends visitors without an "admin_user" session to login.html. On first load it picks
 * the mode from the query string: "ot=ed" together with an "id" means edit, and UserRankBind fills
 * the form from the stored record; any other "ot" means add, with rdState1 checked. GetTitle and
 * AdminGroupBind produce markup fragments for the page. btnSubmit_Click copies the posted form
 * into the shared Admin instance, calls either ModifyAdminInfo or AdminRegister, and reports the
 * outcome through a startup alert.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Models;
using BLL;

namespace Web.backstage
{
    /// <summary>
    /// 管理员页
    /// </summary>
    public partial class admin : System.Web.UI.Page
    {
        // 实例化一个管理员Models
        protected Admin ad = new Admin();
        // 实例化一个管理员Manager
        protected AdminManager am = new AdminManager();
        // 实例化一个管理员组Manager
        protected AdminGroupManager agm = new AdminGroupManager();

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // 判断是否已经登录
            if (System.Web.HttpContext.Current.Session["admin_user"] == null)
            {
                // The script makes the top-level window navigate, so the login page replaces any
                // frameset this page is shown in. Response.End then stops the request, so nothing
                // below runs for a visitor without a session.
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }

            // Binding happens only on the first request; on postback the form keeps the values the
            // user submitted instead of being overwritten from the database.
            if (!IsPostBack)
            {
                // 判断跳转来的页面是否包含修改标识
                if (Request.QueryString["ot"] != null)
                {
                    // 判断是否属于编辑状态
                    if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                        UserRankBind();
                    else
                        rdState1.Checked = true;
                }
            }
        }

        /// <summary>
        /// 获取标题
        /// </summary>
        /// <returns>StringBuilder</returns>
        public StringBuilder GetTitle()
        {
            // Uses the same edit test as Page_Load and btnSubmit_Click; when "ot" is absent the
            // builder is returned empty, so no heading text appears.
            StringBuilder title = new StringBuilder();
            try
            {
                // 判断跳转来的页面是否包含修改标识
                if (Request.QueryString["ot"] != null)
                {
                    // 判断是否属于编辑状态
                    if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                        title.Append("编辑管理员");
                    else
                        title.Append("添加管理员");
                }
            }
            catch
            {

            }
            return title;
        }

        /// <summary>
        /// 绑定管理员组
        /// </summary>
        /// <returns>StringBuilder</returns>
        protected StringBuilder AdminGroupBind()
        {
            // Each row becomes one option whose value is the group id and whose text is groupName;
            // an empty table or any exception yields an empty builder.
            StringBuilder option = new StringBuilder();
            try
            {
                // 获取所有管理员组
                DataTable dt = agm.GetAllAdminGroup();

                // 判断记录数
                if (dt.Rows.Count > 0)
                {
                    // 循环读取管理员组
                    foreach (DataRow dr in dt.Rows)
                        option.AppendLine("<option value=\"" + dr["id"].ToString() + "\">" + dr["groupName"].ToString() + "</option>");
                }
            }
            catch
            {

            }
            return option;
        }

        /// <summary>
        /// 绑定管理员
        /// </summary>
        private void UserRankBind()
        { 
            // 当页面是编辑状态时绑定记录
            try
            {
                // 通过管理员ID获取记录集
                DataTable dt = am.GetAdminById(Convert.ToInt32(Request.QueryString["id"]));

                // 判断记录数
                if (dt.Rows.Count > 0)
                {
                    // Only the first row is used. The id is parsed with Convert.ToInt32, so a
                    // non-numeric id throws and the catch leaves the form blank.
                    txtUserName.Value = dt.Rows[0]["userName"].ToString();
                    // The user name is shown but made read-only in edit mode, so the account it
                    // identifies is not changed from this form.
                    txtUserName.Attributes.Add("readonly", "readonly");
                    txtEmail.Value = dt.Rows[0]["email"].ToString();
                    txtName.Value = dt.Rows[0]["name"].ToString();
                    txtDepart.Value = dt.Rows[0]["depart"].ToString();
                    // The group dropdown is built from AdminGroupBind markup rather than a server
                    // control, so its selection is applied on the client by selectIsExitItem with
                    // the stored adminGroup value once the page loads.
                    ClientScript.RegisterStartupScript(this.GetType(), "sag", "<script type=\"text/javascript\">selectIsExitItem(\"selectAdminGroup\",\"" + dt.Rows[0]["adminGroup"].ToString() + "\");</script>");

                    // A state of 1 checks rdState1; every other value, including 0, checks
                    // rdState0.
                    if (Convert.ToInt32(dt.Rows[0]["state"]) == 1)
                        rdState1.Checked = true;
                    else
                        rdState0.Checked = true;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 表单提交  添加/修改管理员
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // 获取当前URL
            string URL = HttpContext.Current.Request.Url.PathAndQuery;
         
            // 当值不为空时则添加、编辑 否则提示非法错误
            try
            {
                // 为实例赋值
                ad.UserName = txtUserName.Value;
                // When the password box is empty, UserPwd is not assigned at all; only a non-empty
                // entry is passed through MD5Encrypt and stored on the model.
                if (txtUserPwd.Value != "")
                {
                    Old_App_Code.DataEncryption de = new Old_App_Code.DataEncryption();
                    ad.UserPwd = de.MD5Encrypt(txtUserPwd.Value);
                }
                ad.Email = txtEmail.Value;
                ad.Name = txtName.Value;
                ad.Depart = txtDepart.Value;
                // The group and state are read by raw posted field names. Convert.ToInt32 turns a
                // missing value into 0 and throws on non-numeric text, which lands in the catch as
                // a failure alert.
                ad.GroupId = Convert.ToInt32(Request.Form["adminGroup"]);
                ad.State = Convert.ToInt32(Request.Form["state"]);
                // 获取客户端IP地址
                Old_App_Code.ClinetMAC cmac = new Old_App_Code.ClinetMAC();
                // The address recorded comes from ClinetMAC.GetIPAddress for the current request,
                // in both add and edit.
                ad.RegisterIP = cmac.GetIPAddress();

                // 判断是否属于编辑状态
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                {
                    // 执行编辑
                    ad.Id = Convert.ToInt32(Request.QueryString["id"]);

                    // Success alerts and then navigates to admin_list.aspx; failure only alerts,
                    // leaving the user on the form. Every branch registers under the key
                    // "message", so at most one alert script is emitted per request.
                    if (am.ModifyAdminInfo(ad))
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"admin_list.aspx\";</script>");
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                }
                else
                {
                    // 执行添加
                    if (am.AdminRegister(ad))
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加成功！\");location.href=\"admin_list.aspx\";</script>");
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
                }
            }
            catch
            {
                // 判断是否属于编辑状态
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                    // 脚本提示更新失败
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                else
                    // 脚本提示添加失败
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>"); 
            }
        }
    }
}
