/*
 * Backstage page for adding or editing one mail sending account and for sending a test message
 * with the values typed into the form. The account holds a sender address, name, server host,
 * port, login, password and an enabled flag. Page_Load turns away requests that lack either
 * session key, then on first load fills the form from the stored record when the query string has
 * ot=ed and an id. GetTitle and btnSubmit_Click use the same ot/id test to choose add or edit
 * mode, so the mode follows the URL, not the form. Each result is shown in an alert script that
 * also writes the password back into its input.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Models;
using BLL;

namespace Web.backstage
{
    public partial class mail : System.Web.UI.Page
    {
        /// <summary>
        /// A new page instance is made for each request, so ma carries nothing between requests;
        /// btnSubmit_Click fills it from the posted form.
        /// </summary>
        protected Mail ma = new Mail();
        protected MailManager mm = new MailManager();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be present; if either is missing, the script sends the whole
            // top frame to login.html and Response.End stops the rest of the page.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }

            if (!IsPostBack)
            {
                // Without ot the form is left empty. With any ot other than an edit request that
                // carries an id, the page is in add mode and the enabled radio is checked by
                // default.
                if (Request.QueryString["ot"] != null)
                {
                    if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                        MailBind();
                    else
                        rdIsEnabled1.Checked = true;
                }
            }
        }

        /// <summary>
        /// Returns the heading text with a trailing line break: the edit heading when ot=ed and id
        /// is present, otherwise the add heading.
        /// </summary>
        public StringBuilder GetTitle()
        {
            StringBuilder str = new StringBuilder();
            try
            {
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                    str.AppendLine("编辑邮件");
                else
                    str.AppendLine("添加邮件");
            }
            catch
            {
                
            }
            return str;
        }

        private void MailBind()
        {
            try
            {
                // A non-numeric id makes Convert.ToInt32 throw, and the empty catch then leaves
                // every field blank. Only the first returned row is used.
                DataTable dt = mm.GetMailById(Convert.ToInt32(Request.QueryString["id"]));
                if (dt.Rows.Count > 0)
                {
                    txtFromAddress.Value = dt.Rows[0]["fromAddress"].ToString();
                    txtFromName.Value = dt.Rows[0]["fromName"].ToString();
                    txtMailDomain.Value = dt.Rows[0]["mailDomain"].ToString();
                    txtMailDomainPort.Value = dt.Rows[0]["mailDomainPort"].ToString();
                    txtMailServerUserName.Value = dt.Rows[0]["mailServerUserName"].ToString();
                    // The password is not put into its input on the server; a startup script sets
                    // it in the browser, with the value escaped for a JavaScript string literal.
                    Page.ClientScript.RegisterStartupScript(Page.ClientScript.GetType(), "ssm", "<script language=\"javascript\" defer>document.getElementById(\"txtMailServerPassWord\").value=\"" + HttpUtility.JavaScriptStringEncode(dt.Rows[0]["mailServerPassWord"].ToString()) + "\";</script>");

                    // Only the value 1 selects the enabled radio; 0 or any other number selects
                    // the disabled one.
                    if (Convert.ToInt32(dt.Rows[0]["isEnabled"]) == 1)
                        rdIsEnabled1.Checked = true;
                    else
                        rdIsEnabled0.Checked = true;
                }
            }
            catch
            { }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                ma.FromAddress = txtFromAddress.Value;
                ma.FromName = txtFromName.Value;
                ma.MailDomain = txtMailDomain.Value;
                ma.MailDomainPort = txtMailDomainPort.Value;
                ma.MailServerUserName = txtMailServerUserName.Value;
                ma.MailServerPassWord = txtMailServerPassWord.Value;
                // Read by the form field name isEnabled rather than through a control. A missing
                // value converts to 0, while a non-numeric one throws and lands in the catch
                // below.
                ma.IsEnabled = Convert.ToInt32(Request.Form["isEnabled"]);

                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                {
                    // The id comes from the query string, so the record updated is the one named
                    // in the URL.
                    ma.Id = Convert.ToInt32(Request.QueryString["id"]);
                    // On success the browser returns to mail_list.aspx. On failure it stays on
                    // this page and the posted password is written back into its input.
                    if (mm.ModifyMail(ma))
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"mail_list.aspx\";</script>");
                    else
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");document.getElementById(\"txtMailServerPassWord\").value=\"" + HttpUtility.JavaScriptStringEncode(ma.MailServerPassWord) + "\";</script>");
                }
                else
                {
                    if (mm.AddMail(ma))
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加成功！\");location.href=\"mail_list.aspx\";</script>");
                    else
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");document.getElementById(\"txtMailServerPassWord\").value=\"" + HttpUtility.JavaScriptStringEncode(ma.MailServerPassWord) + "\";</script>");
                }
            }
            catch
            {
                // Any exception, including a bad isEnabled value, ends with the same failure alert
                // that a false result gives for the current mode.
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");document.getElementById(\"txtMailServerPassWord\").value=\"" + HttpUtility.JavaScriptStringEncode(ma.MailServerPassWord) + "\";</script>");
                else
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");document.getElementById(\"txtMailServerPassWord\").value=\"" + HttpUtility.JavaScriptStringEncode(ma.MailServerPassWord) + "\";</script>");
            }
        }

        protected void btnSendMail_Click(object sender, EventArgs e)
        {
            // Declared before try so that the catch can still read smm.mailServerPassWord. If the
            // port conversion throws, the password has not been copied yet, so the catch writes
            // whatever smm held before that.
            Old_App_Code.SendMailMessage smm = new Old_App_Code.SendMailMessage();
            try
            {
                // The test uses a fixed subject and body along with the current form values, so
                // the account does not have to be saved first.
                smm.subject = "邮件测试";
                smm.body = "邮件测试";
                smm.html = true;
                smm.mailTo = txtMailTo.Value;
                smm.from = txtFromAddress.Value;
                smm.fromName = txtFromName.Value;
                smm.mailDomain = txtMailDomain.Value;
                // An empty or non-numeric port makes this throw, and the catch reports it as a
                // failed send.
                smm.mailDomainPort = Convert.ToInt32(txtMailDomainPort.Value);
                smm.mailServerUserName = txtMailServerUserName.Value;
                smm.mailServerPassWord = txtMailServerPassWord.Value;

                // On either outcome the script shows the element with id sendMail and hides
                // btnMailTest, and it also refills the password.
                if (smm.RuleSend())
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "send", "<script language=\"javascript\" defer>alert(\"发送成功！\");document.getElementById(\"txtMailServerPassWord\").value=\"" + HttpUtility.JavaScriptStringEncode(smm.mailServerPassWord) + "\";document.getElementById(\"sendMail\").style.display=\"block\";document.getElementById(\"btnMailTest\").style.display=\"none\";</script>");
                else
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "send", "<script language=\"javascript\" defer>alert(\"发送失败！\");document.getElementById(\"txtMailServerPassWord\").value=\"" + HttpUtility.JavaScriptStringEncode(smm.mailServerPassWord) + "\";document.getElementById(\"sendMail\").style.display=\"block\";document.getElementById(\"btnMailTest\").style.display=\"none\";</script>");
            }
            catch
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "send", "<script language=\"javascript\" defer>alert(\"发送失败！\");document.getElementById(\"txtMailServerPassWord\").value=\"" + HttpUtility.JavaScriptStringEncode(smm.mailServerPassWord) + "\";document.getElementById(\"sendMail\").style.display=\"block\";document.getElementById(\"btnMailTest\").style.display=\"none\";</script>");
            }
        }

    }
}
