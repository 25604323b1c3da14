/*
 * Lets a logged-in admin view and edit a site notice that is stored as an XML file. On first load,
 * the root notice element's text, its url attribute and its isShow flag fill a textarea, a text
 * box and a pair of radio buttons. The submit handler writes those controls back into the same
 * element and saves the file. Both paths reload the file through Server.MapPath, so each save
 * rewrites the whole document.
 */
using System;
using System.Web;

namespace Web.backstage
{
    public partial class system_notice : System.Web.UI.Page
    {
        protected string systemNoticeXmlPath = "/cn/xml/system_notice.xml";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be present. If either is missing, the script sends the top
            // frame to the login page, and Response.End stops the request before any binding runs.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            // Binding only on the first request keeps the file's contents from overwriting posted
            // edits before btnSubmit_Click reads them.
            if (!IsPostBack) SystemNoticeBind();
        }

        #region 系统公告
        /// <summary>
        /// 系统公告
        /// </summary>
        private void SystemNoticeBind()
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(Server.MapPath(systemNoticeXmlPath));
                System.Xml.XmlElement el = doc.SelectSingleNode("notice") as System.Xml.XmlElement;
                txtaNoticeTitle.InnerText = el.InnerText;
                txtUrl.Value = el.GetAttribute("url");
                // Only the exact string "true" selects rdIsShow1. Any other value, or a missing
                // attribute (returned as empty), selects rdIsShow0.
                if (el.GetAttribute("isShow") == "true") rdIsShow1.Checked = true;
                else rdIsShow0.Checked = true;
            }
            catch { }
        }
        #endregion 系统公告

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(Server.MapPath(systemNoticeXmlPath));
                System.Xml.XmlElement el = doc.SelectSingleNode("notice") as System.Xml.XmlElement;
                el.InnerText = txtaNoticeTitle.InnerText;
                el.SetAttribute("url", txtUrl.Value);
                if (rdIsShow1.Checked) el.SetAttribute("isShow", "true");
                else el.SetAttribute("isShow", "false");
                doc.Save(Server.MapPath(systemNoticeXmlPath));
                // After a successful save, the script reloads the page with a fresh GET so the
                // form rebinds from the saved file.
                this.ClientScript.RegisterStartupScript(GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"system_notice.aspx\";</script>");
            }
            catch
            {
                this.ClientScript.RegisterStartupScript(GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
            }
        }
    }
}
