/*
 * Shows and saves site-wide settings for a backstage admin page. The settings are kept in an XML
 * settings file and a plain text file of customer code. Page_Load checks the session; on the first
 * request, BasicSetBind finds the active template's path prefix in the template XML, fills the
 * image previews and inputs from the settings elements, and loads the customer code. On submit,
 * btnSubmit_Click repeats the same template lookup, saves any uploaded images, writes each input
 * back into its element's value attribute, saves the XML and overwrites the customer code file.
 * All paths are site-relative and resolved with Server.MapPath.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace Web.backstage
{
    /// <summary>
    /// Control fields match the server controls declared in the page markup by ID, so renaming one
    /// here or there breaks the binding.
    /// </summary>
    public class basic_set : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlImage imgLogo;
        protected HtmlInputFile fileLogo;
        protected HtmlGenericControl lblLogo;
        protected HtmlImage imgServiceTel;
        protected HtmlInputFile fielServiceTel;
        protected HtmlGenericControl lblServiceTel;
        protected HtmlInputText txtCnEnterpriseName;
        protected HtmlInputText txtEnEnterpriseName;
        protected HtmlInputText txtCnEnterpriseSortName;
        protected HtmlInputText txtEnEnterpriseSortName;
        protected HtmlInputText txtCnKeyword;
        protected HtmlInputText txtEnKeyword;
        protected HtmlInputText txtCnTitle;
        protected HtmlInputText txtEnTitle;
        protected HtmlInputText txtCnDescription;
        protected HtmlInputText txtEnDescription;
        protected HtmlInputText txtCopyright;
        protected HtmlInputText txtDomainWebSite;
        protected HtmlInputText txtIcpRecordNumber;
        protected HtmlInputText txtEnterpriseEmail;
        protected HtmlInputText txtTelephone;
        protected HtmlInputText txtFax;
        protected HtmlTextArea txtaCutomerCode;
        protected Button btnSubmit;

        /// <summary>
        /// The settings and customer code live under /cn/, while the template list sits at the site
        /// root; both handlers use the same three paths.
        /// </summary>
        protected string customerCodePath = "/cn/xml/customer_code.txt";
        protected string basicSetXmlPath = "/cn/xml/website_set.xml";
        protected string templateXmlPath = "/xml/template.xml";

        /// <summary>
        /// Runs before btnSubmit_Click on a postback, so the session check also guards the save.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be set; otherwise the top frame is sent to login.html and
            // Response.End stops the request, so nothing is bound or saved.
            if (System.Web.HttpContext.Current.Session["admin_user"] == null || System.Web.HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }

            // Binding only on the first request matters because Page_Load runs before the click
            // handler; re-binding on postback would replace the user's input with the stored
            // values before they are saved.
            if (!IsPostBack)
                BasicSetBind();
        }

        /// <summary>
        /// 绑定基本设置值
        /// </summary>
        private void BasicSetBind()
        {
            // The empty catch means that if a file is missing, a root node is absent or a cast
            // fails, binding stops silently. Controls not yet filled keep their markup defaults.
            try
            {
                string templateCss = "";
                XmlDocument xd = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the XML are not
                // fetched.
                xd.XmlResolver = null;

                //读取模版
                xd.Load(Server.MapPath(templateXmlPath));
                // The template file's root must be named templateCss; otherwise SelectSingleNode
                // returns null, ChildNodes throws and the catch ends binding.
                XmlNodeList templateCssList = xd.SelectSingleNode("templateCss").ChildNodes;
                foreach (XmlNode templateCssXn in templateCssList)
                {

                    // Assumes every child is an element; a comment node would make the cast throw.
                    XmlElement templateCssXe = (XmlElement)templateCssXn;
                    // The first child whose isShow is exactly "true" wins. If none match,
                    // templateCss stays empty and image src values are used unchanged.
                    if (templateCssXe.GetAttribute("isShow") == "true")
                    {
                        templateCss = templateCssXe.GetAttribute("cssSrc");
                        break;
                    }
                }

                // Load replaces the template content in the same XmlDocument with the settings
                // document, whose root must be named set.
                xd.Load(Server.MapPath(basicSetXmlPath));

                XmlNodeList xnl = xd.SelectSingleNode("set").ChildNodes;
                foreach (XmlNode xn in xnl)
                {
                    XmlElement xe = (XmlElement)xn;

                    // Matches on exact element names, so spellings such as cn_keword must agree
                    // with the XML. Unknown elements are ignored, and if a name repeats, the later
                    // element's value is the one shown.
                    switch (xe.Name)
                    {
                        case "logo":
                            // The prefix is joined by plain concatenation with no separator:
                            // cssSrc "t1/" and src "logo.png" give "t1/logo.png".
                            imgLogo.Src = templateCss + xe.GetAttribute("src");
                            // The hint is built from the element's attributes: width 200 and
                            // height 60 produce "200*60" in the text.
                            lblLogo.InnerText = "图片大小：" + xe.GetAttribute("width") + "*" + xe.GetAttribute("height") + " 分辨率：72像素 格式：jpg,bmp,gif,png";
                            break;
                        case "service_tel":
                            imgServiceTel.Src = templateCss + xe.GetAttribute("src");
                            lblServiceTel.InnerText = "图片大小：" + xe.GetAttribute("width") + "*" + xe.GetAttribute("height") + " 分辨率：72像素 格式：jpg,bmp,gif,png";
                            break;
                        case "cn_enterprise_name":
                            txtCnEnterpriseName.Value = xe.GetAttribute("value");
                            break;
                        case "en_enterprise_name":
                            txtEnEnterpriseName.Value = xe.GetAttribute("value");
                            break;
                        case "cn_enterprise_sort_name":
                            txtCnEnterpriseSortName.Value = xe.GetAttribute("value");
                            break;
                        case "en_enterprise_sort_name":
                            txtEnEnterpriseSortName.Value = xe.GetAttribute("value");
                            break;
                        case "cn_keword":
                            txtCnKeyword.Value = xe.GetAttribute("value");
                            break;
                        case "en_keword":
                            txtEnKeyword.Value = xe.GetAttribute("value");
                            break;
                        case "cn_title":
                            txtCnTitle.Value = xe.GetAttribute("value");
                            break;
                        case "en_title":
                            txtEnTitle.Value = xe.GetAttribute("value");
                            break;
                        case "cn_description":
                            txtCnDescription.Value = xe.GetAttribute("value");
                            break;
                        case "en_description":
                            txtEnDescription.Value = xe.GetAttribute("value");
                            break;
                        case "copyright":
                            txtCopyright.Value = xe.GetAttribute("value");
                            break;
                        case "domain_web_site":
                            txtDomainWebSite.Value = xe.GetAttribute("value");
                            break;
                        case "icp_record_number":
                            txtIcpRecordNumber.Value = xe.GetAttribute("value");
                            break;
                        case "enterprise_email":
                            txtEnterpriseEmail.Value = xe.GetAttribute("value");
                            break;
                        case "telephone":
                            txtTelephone.Value = xe.GetAttribute("value");
                            break;
                        case "fax":
                            txtFax.Value = xe.GetAttribute("value");
                            break;
                        default:
                            break;

                    }
                }

                // Read last, so any earlier exception leaves the textarea empty.
                txtaCutomerCode.Value = System.IO.File.ReadAllText(Server.MapPath(customerCodePath));
            }
            catch
            { }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Steps run in order: images, then the XML save, then the code file. A failure partway
            // through shows the failure alert, but writes already made stay on disk.
            try
            {
                string templateCss = "";
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;

                //读取模版
                xd.Load(Server.MapPath(templateXmlPath));
                // Same lookup as in BasicSetBind, so uploads go to the same path the preview image
                // shows.
                XmlNodeList templateCssList = xd.SelectSingleNode("templateCss").ChildNodes;
                foreach (XmlNode templateCssXn in templateCssList)
                {

                    XmlElement templateCssXe = (XmlElement)templateCssXn;
                    if (templateCssXe.GetAttribute("isShow") == "true")
                    {
                        templateCss = templateCssXe.GetAttribute("cssSrc");
                        break;
                    }
                }

                xd.Load(Server.MapPath(basicSetXmlPath));
                XmlNodeList countrxnl = xd.SelectSingleNode("set").ChildNodes;

                // An empty FileName means no file was chosen, and the stored image is left
                // untouched. An upload overwrites the file at the path in the element's src
                // attribute. The uploaded name and extension are ignored, so the src attribute and
                // the image URL stay the same.
                if (fileLogo.PostedFile.FileName != "")
                {
                    XmlElement xe = (XmlElement)xd.SelectSingleNode("set/logo");
                    // A missing set/logo element gives a null xe here, which throws and lands in
                    // the catch before any text field is written.
                    fileLogo.PostedFile.SaveAs(Server.MapPath(templateCss + xe.GetAttribute("src")));
                }
                if (fielServiceTel.PostedFile.FileName != "")
                {
                    XmlElement xe = (XmlElement)xd.SelectSingleNode("set/service_tel");
                    fielServiceTel.PostedFile.SaveAs(Server.MapPath(templateCss + xe.GetAttribute("src")));
                }

                // Each field assumes its element already exists under set. A missing one throws a
                // NullReferenceException, so the XML is not saved, although images uploaded above
                // are already written. SetAttribute escapes markup characters, so any text the
                // user types stays valid XML.
                XmlElement xepcn_enterprise_name = (XmlElement)xd.SelectSingleNode("set/cn_enterprise_name");
                xepcn_enterprise_name.SetAttribute("value", txtCnEnterpriseName.Value);
                XmlElement xepen_enterprise_name = (XmlElement)xd.SelectSingleNode("set/en_enterprise_name");
                xepen_enterprise_name.SetAttribute("value", txtEnEnterpriseName.Value);
                XmlElement xepcn_enterprise_sort_name = (XmlElement)xd.SelectSingleNode("set/cn_enterprise_sort_name");
                xepcn_enterprise_sort_name.SetAttribute("value", txtCnEnterpriseSortName.Value);
                XmlElement xepen_enterprise_sort_name = (XmlElement)xd.SelectSingleNode("set/en_enterprise_sort_name");
                xepen_enterprise_sort_name.SetAttribute("value", txtEnEnterpriseSortName.Value);
                XmlElement xepcn_keword = (XmlElement)xd.SelectSingleNode("set/cn_keword");
                xepcn_keword.SetAttribute("value", txtCnKeyword.Value);
                XmlElement xepen_keword = (XmlElement)xd.SelectSingleNode("set/en_keword");
                xepen_keword.SetAttribute("value", txtEnKeyword.Value);
                XmlElement xepcn_title = (XmlElement)xd.SelectSingleNode("set/cn_title");
                xepcn_title.SetAttribute("value", txtCnTitle.Value);
                XmlElement xepen_title = (XmlElement)xd.SelectSingleNode("set/en_title");
                xepen_title.SetAttribute("value", txtEnTitle.Value);
                XmlElement xepcn_description = (XmlElement)xd.SelectSingleNode("set/cn_description");
                xepcn_description.SetAttribute("value", txtCnDescription.Value);
                XmlElement xepen_description = (XmlElement)xd.SelectSingleNode("set/en_description");
                xepen_description.SetAttribute("value", txtEnDescription.Value);
                XmlElement xepcopyright = (XmlElement)xd.SelectSingleNode("set/copyright");
                xepcopyright.SetAttribute("value", txtCopyright.Value);
                XmlElement xepdomain_web_site = (XmlElement)xd.SelectSingleNode("set/domain_web_site");
                xepdomain_web_site.SetAttribute("value", txtDomainWebSite.Value);
                XmlElement xepicp_record_number = (XmlElement)xd.SelectSingleNode("set/icp_record_number");
                xepicp_record_number.SetAttribute("value", txtIcpRecordNumber.Value);
                XmlElement xeenterprise_email = (XmlElement)xd.SelectSingleNode("set/enterprise_email");
                xeenterprise_email.SetAttribute("value", txtEnterpriseEmail.Value);
                XmlElement xetelephone = (XmlElement)xd.SelectSingleNode("set/telephone");
                xetelephone.SetAttribute("value", txtTelephone.Value);
                XmlElement xe_fax = (XmlElement)xd.SelectSingleNode("set/fax");
                xe_fax.SetAttribute("value", txtFax.Value);

                // Save rewrites the whole settings file, including elements this page does not
                // edit, from the loaded document.
                xd.Save(Server.MapPath(basicSetXmlPath));

                // The textarea text is written as-is, replacing the previous file contents
                // completely.
                System.IO.File.WriteAllText(Server.MapPath(customerCodePath), txtaCutomerCode.Value);

                // After the alert, the browser reloads basic_set.aspx with a plain GET, so
                // BasicSetBind runs again and shows the saved values.
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"basic_set.aspx\";</script>");
            }
            catch
            {
                // No reload follows, so the inputs keep what the user posted and can be submitted
                // again.
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
            }
        }
    }
}
