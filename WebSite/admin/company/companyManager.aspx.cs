/*
 * Creates, edits or deletes a company record together with the admin login account linked to it.
 * Page_Load checks the Company_ADD rule, and on the first request BuildForm either deletes the
 * company given by the id query value (when action is "del") or fills the form from the stored
 * company and its login. ImageButton1_Click builds a tbCompany from the form and checks that the
 * company name and login name are not already taken. It then adds or updates the admin login
 * before saving the company with that login's id. The hidden fields hdCompany and hdLoginUser
 * carry the loaded name and login across the postback, so the uniqueness checks run only when
 * those values were changed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Gift.DAL;
using Gift.Model;
using System.Web.Security;

namespace WebSite.admin.company
{
    public class CompanyManager : BaseAdmin
    {
        public HtmlHead Head1;
        public HtmlForm form1;
        public TextBox txtUserName;
        public TextBox txtPassword;
        protected TextBox txtConfirmPass;
        public TextBox txtEmail;
        public TextBox txtName;
        public TextBox txtAddress;
        public TextBox txtPostcode;
        public TextBox txtTel;
        protected TextBox txtFax;
        public TextBox txtQQ;
        public TextBox txtLinker;
        protected DropDownList ddlCompanyType;
        protected HiddenField hdCompany;
        protected HiddenField hdLoginUser;
        public ImageButton ImageButton1;

        /// <summary>
        /// Data access objects shared by the form load and the save handler.
        /// </summary>
        readonly dalCompany theCompany = new dalCompany();
        readonly adminlogin theAdminLogin = new adminlogin();

        /// <summary>
        /// Returns -1 when id is absent or empty, and int.Parse throws on a non-numeric value. A
        /// positive result means edit mode, so "?id=7" loads and later updates company 7, while -1
        /// means a new company.
        /// </summary>
        public int ParaCompanyId
        {
            get
            {
                if (string.IsNullOrEmpty(Request.QueryString["id"])) return -1;
                return int.Parse(Request.QueryString["id"]);
            }
        }
        /// <summary>
        /// Raw action query value, which may be null; only "del" is acted on.
        /// </summary>
        public string Action
        {
            get { return Request.QueryString["action"]; }
        }

        public void Page_Load(object sender, EventArgs e)
        {
            // The rule check runs on every request, postbacks included, before any form work.
            ValidateLoginRule(Gift.Model.ENUM.ERule.Company_ADD);
            // Filling only on the first request keeps the user's edits on postback.
            if (!IsPostBack)
            {
                BuildForm();
            }
        }

        private void BuildForm()
        {
            // Delete is tested before the id, so with action=del and no id the call receives -1.
            if (Action == "del")
            {
                theCompany.Delete(ParaCompanyId);
                Response.Write("<script language='javascript'>alert('删除成功');window.location.href='companyList.aspx';</script>");
            }
            else if (ParaCompanyId > 0)
            {
                tbCompany company = theCompany.GetModel(ParaCompanyId);
                if (company != null)
                {
                    txtAddress.Text = company.Address;
                    txtEmail.Text = company.Email;
                    txtFax.Text = company.Fax;
                    txtLinker.Text = company.Linker;
                    txtName.Text = company.Name;
                    // Stores the loaded name so the save can tell whether the name was changed.
                    hdCompany.Value = company.Name;
                    txtPostcode.Text = company.Postcode;
                    txtQQ.Text = company.QQ;
                    txtTel.Text = company.Telephone;
                    ddlCompanyType.Items.FindByValue(company.CompanyTypeId.ToString()).Selected = true;
                    // The login is looked up through the company's AdminId; the password box is
                    // not filled, so an edit must re-enter a password to pass the non-empty check
                    // on save.
                    DB_adminlogin loginModel = theAdminLogin.GetModel(company.AdminId);
                    if (loginModel != null)
                    {
                        txtUserName.Text = loginModel.AdminUser;
                        // Stores the loaded login name so the save can tell whether it was
                        // renamed.
                        hdLoginUser.Value = txtUserName.Text.Trim();
                    }
                }
            }
        }

        public void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Password is required here even for an edit, and the stored hash is always rewritten
            // from it.
            if (txtUserName.Text.Trim() == "" || txtPassword.Text.Trim() == "" || txtEmail.Text.Trim() == "" || txtName.Text.Trim() == "")
            {
                Response.Write("<script language='javascript'>alert('登录名称、密码、电子邮件、公司名称不能为空！');window.location.href='CompanyManager.aspx';</script>");
                // Response.End ends the request, so nothing below runs after the alert.
                Response.End();
            }
            var model = new tbCompany();
            // Carries -1 for a new company, which the branch below treats as an add.
            model.Id = ParaCompanyId;
            model.Address = txtAddress.Text.Trim();
            model.Email = txtEmail.Text.Trim();
            model.Linker = txtLinker.Text.Trim();
            model.Fax = txtFax.Text.Trim();
            model.Name = txtName.Text.Trim();
            model.Postcode = txtPostcode.Text.Trim();
            model.QQ = txtQQ.Text.Trim();
            model.Telephone = txtTel.Text.Trim();
            model.CompanyTypeId = int.Parse(ddlCompanyType.SelectedItem.Value);

            // Any exception from the data calls is written to the page as raw text.
            try
            {
                if (ParaCompanyId > 0)
                {
                    // The name is checked only when it differs from the loaded one, so an
                    // unchanged name never clashes with its own record.
                    if (hdCompany.Value != model.Name)
                    {
                        tbCompany company = theCompany.GetModelByName(model.Name);
                        if (company != null)
                        {
                            //提示
                            Response.Write("<script language='javascript'>alert('该公司名已存在,请重新输入公司名!');</script>");
                            return;
                        }
                    }
                    var adminModel = new DB_adminlogin();
                    // A renamed login must be free. A new login record is then added rather than
                    // renaming the old one, and the company is pointed at the new id.
                    if (hdLoginUser.Value != txtUserName.Text.Trim())
                    {
                        int adminid = theAdminLogin.GetIdByName(txtUserName.Text.Trim());
                        if (adminid > 0)
                        {
                            //提示
                            Response.Write("<script language='javascript'>alert('该用户名已存在,请重新输入用户名!');</script>");
                            return;
                        }
                        adminModel.AdminUser = txtUserName.Text.Trim();
                        adminModel.AdminPwd = FormsAuthentication.HashPasswordForStoringInConfigFile(re.replace(txtPassword.Text), "MD5");
                        adminid = theAdminLogin.Add(adminModel);
                        adminModel.AdminId = adminid;
                    }
                    else
                    {
                        // With the login name unchanged, a login missing from the store is added
                        // again; otherwise the existing record's password hash is updated.
                        int adminid = theAdminLogin.GetIdByName(txtUserName.Text.Trim());
                        if (adminid <= 0)
                        {
                            adminModel.AdminUser = txtUserName.Text.Trim();
                            adminModel.AdminPwd = FormsAuthentication.HashPasswordForStoringInConfigFile(re.replace(txtPassword.Text), "MD5");
                            adminid = theAdminLogin.Add(adminModel);
                            adminModel.AdminId = adminid;
                        }
                        else {
                            adminModel.AdminId = adminid;
                            adminModel.AdminUser = txtUserName.Text.Trim();
                            adminModel.AdminPwd = FormsAuthentication.HashPasswordForStoringInConfigFile(re.replace(txtPassword.Text), "MD5");
                            theAdminLogin.Update(adminModel);
                        }
                    }
                    // Links the company to whichever login id the branches above produced.
                    model.AdminId = adminModel.AdminId;
                    theCompany.Update(model);
                }
                else
                {
                    // For a new company, both the company name and the login name must be unused
                    // before anything is written.
                    tbCompany company = theCompany.GetModelByName(model.Name);
                    if (company != null)
                    {
                        //提示
                        Response.Write("<script language='javascript'>alert('该公司名已存在,请重新输入公司名!');</script>");
                        return;
                    }
                    var adminModel = new DB_adminlogin();
                    int adminid = theAdminLogin.GetIdByName(txtUserName.Text.Trim());
                    if (adminid > 0)
                    {
                        //提示
                        Response.Write("<script language='javascript'>alert('该用户名已存在,请重新输入用户名!');</script>");
                        return;
                    }
                    adminModel.AdminUser = txtUserName.Text.Trim();
                    adminModel.AdminPwd = FormsAuthentication.HashPasswordForStoringInConfigFile(re.replace(txtPassword.Text), "MD5");
                    // The login is added first because the company row needs its id.
                    adminid = theAdminLogin.Add(adminModel);
                    model.AdminId = adminid;
                    theCompany.Add(model);
                }
                Response.Write("<script language='javascript'>alert('保存成功');window.location.href='companyList.aspx';</script>");
            }
            catch (Exception ex)
            {
                Response.Write(ex.Message.ToString());
            }
        }
    }
}
