using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using BLL;
using Models;
using Web.Old_App_Code;

namespace Web.cn.UserControl
{
    public class footer : System.Web.UI.UserControl
    {
        /// <summary>
        /// Manager instances are created once per control instance and are reused by every Bind
        /// call on it.
        /// </summary>
        protected ArticleTypeManager atm = new ArticleTypeManager();
        protected ArticleManager am = new ArticleManager();
        protected CustomerServiceManager csm = new CustomerServiceManager();
        /// <summary>
        /// These are virtual paths; each Bind method resolves them with Server.MapPath on every
        /// call, so the files are read again on each request.
        /// </summary>
        protected string CustomerCodeXmlPath = "/cn/xml/customer_code.txt";
        protected string CustomerServiceXmlPath = "/cn/xml/customer_service.xml";
        protected string basicSetXmlPath = "/cn/xml/website_set.xml";

        /// <summary>
        /// Nothing is bound at load time; the markup exists only when a Bind method is called.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 绑定文章类别（底部）
        /// </summary>
        /// <returns></returns>
        protected StringBuilder ArticleTypeBind()
        {
            StringBuilder footersb = new StringBuilder();

            try
            {
                footersb.AppendLine("<div class=\"footer\">");
                // The parent category id is looked up by name, a fixed parent id and the zh-CN
                // language, and the five column lookups below all hang under it.
                string father_id = atm.GetArticleTypeByTypeNameAndParentIdAndLanguageVersion("帮助中心", "00000000-0000-0000-0000-000000000000", "zh-CN");
                // Each column category is found by name under the parent, with 1 passed as the
                // show flag, and only its first five articles are fetched.
                string newbie_guideId = atm.GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow("新手指南", father_id, "zh-CN", 1);
                DataTable dtnewbie_guide = am.GetAtricleByArticleTypeIdAndTop(newbie_guideId, 5);

                footersb.AppendLine("<dl>");
                footersb.AppendLine("<dt>新手指南</dt>");
                foreach (DataRow dr in dtnewbie_guide.Rows)
                {
                    // Each link carries the row's id as the query value and shows the row's
                    // articleTilte column as its text, with no escaping, exactly as the data
                    // spells it.
                    footersb.AppendLine("<dd><a href=\"/cn/help_center/help_detail.html?id=" + dr["id"] + "\">" + dr["articleTilte"] + "</a></dd>");
                }
                footersb.AppendLine("</dl>");

                string transportation_guideId = atm.GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow("配送说明", father_id, "zh-CN", 1);
                DataTable dttransportation_guide = am.GetAtricleByArticleTypeIdAndTop(transportation_guideId, 5);

                footersb.AppendLine("<dl>");
                footersb.AppendLine("<dt>配送说明</dt>");
                foreach (DataRow dr in dttransportation_guide.Rows)
                {
                    footersb.AppendLine("<dd><a href=\"/cn/help_center/help_detail.html?id=" + dr["id"] + "\">" + dr["articleTilte"] + "</a></dd>");
                }
                footersb.AppendLine("</dl>");

                string how_to_pay_refundId = atm.GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow("如何付款/退款", father_id, "zh-CN", 1);
                DataTable dthow_to_pay_refund = am.GetAtricleByArticleTypeIdAndTop(how_to_pay_refundId, 5);
                footersb.AppendLine("<dl>");
                footersb.AppendLine("<dt>如何付款/退款</dt>");
                foreach (DataRow dr in dthow_to_pay_refund.Rows)
                {
                    footersb.AppendLine("<dd><a href=\"/cn/help_center/help_detail.html?id=" + dr["id"] + "\">" + dr["articleTilte"] + "</a></dd>");
                }
                footersb.AppendLine("</dl>");

                string after_sales_serviceId = atm.GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow("售后服务", father_id, "zh-CN", 1);
                DataTable dtafter_sales_service = am.GetAtricleByArticleTypeIdAndTop(after_sales_serviceId, 5);
                footersb.AppendLine("<dl>");
                footersb.AppendLine("<dt>售后服务</dt>");
                foreach (DataRow dr in dtafter_sales_service.Rows)
                {
                    footersb.AppendLine("<dd><a href=\"/cn/help_center/help_detail.html?id=" + dr["id"] + "\">" + dr["articleTilte"] + "</a></dd>");
                }
                footersb.AppendLine("</dl>");

                // The last column looks up a child with the same name as the parent category, and
                // its list gets the dllast class so it can be styled apart from the first four.
                string service_centreId = atm.GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow("帮助中心", father_id, "zh-CN", 1);
                DataTable dtservice_centre = am.GetAtricleByArticleTypeIdAndTop(service_centreId, 5);

                footersb.AppendLine("<dl class=\"dllast\">");
                footersb.AppendLine("<dt>帮助中心</dt>");
                foreach (DataRow dr in dtservice_centre.Rows)
                {
                    footersb.AppendLine("<dd><a href=\"/cn/help_center/help_detail.html?id=" + dr["id"] + "\">" + dr["articleTilte"] + "</a></dd>");
                }
                footersb.AppendLine("</dl>");

                XmlDocument xmlDoc = new XmlDocument();
                // The settings document is parsed afresh on each call, and the four values below
                // are read from the value attributes of its elements.
                xmlDoc.Load(Server.MapPath(basicSetXmlPath));

                XmlElement copyright = (XmlElement)xmlDoc.SelectSingleNode("set/copyright");
                XmlElement domain_web_site = (XmlElement)xmlDoc.SelectSingleNode("set/domain_web_site");
                XmlElement cn_enterprise_name = (XmlElement)xmlDoc.SelectSingleNode("set/cn_enterprise_name");
                XmlElement icp_record_number = (XmlElement)xmlDoc.SelectSingleNode("set/icp_record_number");

                // The values are joined with single spaces around fixed text, so a missing
                // attribute gives an empty slot rather than an error.
                footersb.AppendLine("<p class=\"copyright\">" + copyright.GetAttribute("value") + " " + domain_web_site.GetAttribute("value") + " " + cn_enterprise_name.GetAttribute("value")
                    + " All Rights Reserved " + icp_record_number.GetAttribute("value") + "Powered by <a target=\"_blank\" href=\"http://www.vendor.example/\">Vendor</a></p>" +
                    "<img src=\"/cn/advertising/PageBottomFreight.jpg\" />");
                footersb.AppendLine("</div>");
            }
            catch
            {
            }

            return footersb;
        }

        /// <summary>
        /// 绑定客服
        /// </summary>
        /// <returns></returns>
        protected StringBuilder CustomerServiceBind()
        {
            StringBuilder customerServicesb = new StringBuilder();

            // As in the other Bind methods, a failure anywhere returns the half-built panel, which
            // may leave the table unclosed.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Server.MapPath(CustomerServiceXmlPath));
                XmlElement CustomerService = (XmlElement)xmlDoc.SelectSingleNode("CustomerService");

                // This is an exact, case-sensitive string match; any other value, including
                // "True", returns an empty builder and no panel is shown.
                if (CustomerService.GetAttribute("isShow") == "true")
                {
                    customerServicesb.AppendLine("<div id=\"xixi\" onmouseover=\"toBig()\" onmouseout=\"toSmall()\">");
                    customerServicesb.AppendLine("<table style=\"float: left\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=\"185\">");
                    customerServicesb.AppendLine("<tbody>");
                    customerServicesb.AppendLine("<tr><td class=\"online_head\" valign=\"top\">&nbsp;</td></tr>");
                    customerServicesb.AppendLine("<tr>");
                    customerServicesb.AppendLine("<td class=\"onlineinfo\" valign=\"top\">");
                    customerServicesb.AppendLine("<dl>");
                    customerServicesb.AppendLine("<dt>" + CustomerService.GetAttribute("title") + "</dt>");

                    // Contacts are fetched only for the zh-CN language, and each row emits one
                    // list item depending on its type code.
                    DataTable csdt = csm.GetCustomerServiceByLanguageVersion("zh-CN");
                    foreach (DataRow dr in csdt.Rows)
                    {
                        // A null or non-numeric customerServiceType makes Convert.ToInt32 throw,
                        // which ends the loop and leaves the panel truncated.
                        switch (Convert.ToInt32(dr["customerServiceType"]))
                        {
                            // Type 0 puts the contact number into both the chat link and the
                            // presence-image URL, and uses the title as alt text, tooltip and
                            // label.
                            case 0:
                                customerServicesb.AppendLine("<dd><a target=\"_blank\" href=\"http://wpa.qq.com/msgrd?v=3&uin=" + dr["customerServiceNo"]
                                    + "&site=qq&menu=yes\"><img style=\"width:18px; height:18px;\" src=\"http://wpa.qq.com/pa?p=2:"
                                    + dr["customerServiceNo"] + ":45\" alt=\"" + dr["title"] + "\" title=\"" + dr["title"] + "\">&nbsp;&nbsp;&nbsp;" + dr["title"] + "</a></dd>");
                                break;
                            case 1:
                                customerServicesb.AppendLine("<dd><a target=\"_blank\" href='msnim:chat?contact=" + dr["customerServiceNo"]
                                    + "'><img style=\"border:solid 1px #c0c0c0;\" src='http://messenger.services.live.com/users/" + dr["customerServiceNo"].ToString()
                                    + "/presenceimage?mkt=zh-cn' />&nbsp;&nbsp;&nbsp;" + dr["title"] + "</a></dd>");
                                break;
                            // Type 2 is the only case that URL-encodes the contact number before
                            // putting it into the link and image URLs.
                            case 2:
                                customerServicesb.AppendLine("<dd><a target=\"_blank\" href='http://amos.im.alisoft.com/msg.aw?v=2&uid="
                                    + HttpUtility.UrlEncode(dr["customerServiceNo"].ToString())
                                    + "&site=cntaobao&s=2&charset=utf-8' ><img style=\"border:solid 1px #c0c0c0;\" src='http://amos.im.alisoft.com/online.aw?v=2&uid="
                                    + HttpUtility.UrlEncode(dr["customerServiceNo"].ToString()) + "&site=cntaobao&s=2&charset=utf-8' alt=\"" + dr["title"] + "\" />&nbsp;&nbsp;&nbsp;"
                                    + dr["title"] + "</a></dd>");
                                break;
                            case 3:
                                customerServicesb.AppendLine("<dd><a target=\"_blank\" href='skype:" + dr["customerServiceNo"]
                                    + "?call'><img style=\"border:solid 1px #c0c0c0;\" src='http://mystatus.skype.com/smallicon/" + dr["customerServiceNo"] + "' />&nbsp;&nbsp;&nbsp;" + dr["title"]
                                    + "</a></dd>");
                                break;
                            // Rows with any other type code add nothing, so unknown types drop out
                            // silently.
                            default:
                                break;
                        }
                    }

                    customerServicesb.AppendLine("</dl>");
                    customerServicesb.AppendLine("</td>");
                    customerServicesb.AppendLine("</tr>");
                    customerServicesb.AppendLine("<tr>");
                    customerServicesb.AppendLine("<td class=\"down_kefu\" valign=\"top\"></td>");
                    customerServicesb.AppendLine("</tr>");
                    customerServicesb.AppendLine("</tbody>");
                    customerServicesb.AppendLine("</table>");
                    customerServicesb.AppendLine("<div class=\"Obtn\"></div>");
                    customerServicesb.AppendLine("</div>");
                    // The script and stylesheet are written after the panel markup, and their
                    // paths start with whatever TemplateCssLoad returns; a new TemplateLoad is
                    // created for each of the two lines.
                    customerServicesb.AppendLine("<script src=\"" + new TemplateLoad().TemplateCssLoad() + "online/online.js\" type=\"text/javascript\"></script>");
                    customerServicesb.AppendLine("<link href=\"" + new TemplateLoad().TemplateCssLoad() + "online/online.css\" type=\"text/css\" rel=\"stylesheet\" />");
                }
            }
            catch
            {
            }

            return customerServicesb;
        }

        /// <summary>
        /// 绑定二维码
        /// </summary>
        /// <returns></returns>
        protected StringBuilder CustomerCodeBind()
        {
            StringBuilder customerCodesb = new StringBuilder();

            try
            {
                // The file is read as plain text and appended verbatim, without parsing; if it is
                // missing or unreadable, the catch returns an empty builder.
                customerCodesb.AppendLine(File.ReadAllText(Server.MapPath(CustomerCodeXmlPath)));
            }
            catch
            {

            }

            return customerCodesb;
        }
    }
}
