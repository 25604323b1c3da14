/*
 * Builds the dynamic parts of the Chinese home page: the title and system notice from XML files
 * under /cn/xml, and brand logos from BrandManager. Each Bind method catches any exception and
 * returns an empty or partial result, so the page still renders. On the first request, Page_Load
 * writes a red banner when Global.asax is missing from the site root.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace Web
{
    public partial class index : System.Web.UI.Page
    {
        protected BLL.GroupBuyManager gbm = new BLL.GroupBuyManager();
        protected BLL.BrandManager bm = new BLL.BrandManager();

        /// <summary>
        /// Site-root-relative paths, resolved to disk through Server.MapPath on each call.
        /// </summary>
        protected string basicSetXmlPath = "/cn/xml/website_set.xml";
        protected string homeXmlPath = "/cn/xml/home.xml";
        protected string systemNoticeXmlPath = "/cn/xml/system_notice.xml";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                if (!File.Exists(Server.MapPath(@"/Global.asax")))
                    Response.Write("<div style=\"color:Red; text-align:center; font-size:30px;\">非正版授权网站，请授权后再继续使用！LordeRia.cn</div>");
        }

        //主页标题
        protected string TitleBind()
        {
            string title = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath(basicSetXmlPath));
                // Expects a set element holding a cn_title with a value attribute. If the node is
                // missing, the cast yields null and GetAttribute throws, so the title stays empty.
                XmlElement ele = (XmlElement)doc.SelectSingleNode("set/cn_title");
                title = ele.GetAttribute("value");
            }
            catch
            {
            }
            return title;
        }

        //系统公告
        protected StringBuilder SystemNoticeBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath(systemNoticeXmlPath));
                XmlElement ele = (XmlElement)doc.SelectSingleNode("notice");
                // The notice shows only when the root notice element's isShow is exactly "true",
                // with case mattering. Its url attribute and inner text become the single slide
                // link.
                if (ele.GetAttribute("isShow") == "true")
                {
                    sb.AppendLine("<div id=\"home_tx\" style=\"height: 1px\">");
                    sb.AppendLine("<div class=\"home_tx\" id=\"home_tx_in\" style=\"position: absolute; top: -30px; height: 30px\">");
                    sb.AppendLine("<div class=\"notice\">");
                    // Image and script paths are prefixed with the value TemplateCssLoad returns,
                    // fetched anew for each asset.
                    sb.AppendLine("<img class=\"float\" src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/notice.png\" alt=\"系统公告\" />");
                    sb.AppendLine("<div class=\"slider\">");
                    sb.AppendLine("<div class=\"slice1\">");
                    sb.AppendLine("<div class=\"slice2\" id=\"slider\">");
                    sb.AppendLine("<ul>");
                    sb.AppendLine("<li class=\"slide\"><a href=\"" + ele.GetAttribute("url") + "\">" + ele.InnerText + "</a></li>");
                    sb.AppendLine("</ul>");
                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");
                    sb.AppendLine("<a class=\"close\" onfocus=\"this.blur()\" onclick=\"home_tx_hide();return false;\">");
                    sb.AppendLine("<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/noticeclose.gif\"></a></div>");
                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");
                    sb.AppendLine("<script src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "js/notice/notice.js\" type=\"text/javascript\"></script>");
                    sb.AppendLine("<script language=\"Javascript\" type=\"text/javascript\" src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "js/notice/easySlider1.5.js\"></script>");
                }
            }
            catch
            {
            }
            return sb;
        }

        //分类右侧广告
        protected StringBuilder CategoryRightAdBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dt = gbm.GetGroupBuyLanguageVersionAndIsShelvesAndTop("zh-CN", 1, 3);
                sb.AppendLine("<div class=\"tuan\">");
                sb.AppendLine("<div class=\"forecast\">");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
            }
            catch
            {
            }
            // Returns the fixed tuan container markup, or an empty builder if the group-buy query
            // throws.
            return sb;
        }

        //品牌
        protected StringBuilder BrandBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dt = bm.GetBrandByLanguage("zh-CN"); //品牌数据
                // Brands render only when there are nine or fewer. With 9 rows the block appears;
                // with 10 or more the builder stays empty and no brand block is shown.
                if (!(dt.Rows.Count > 9))
                {
                    sb.AppendLine("<div class=\"brand\">");
                    sb.AppendLine("<h6>集团旗下品牌：</h6>");
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Each brand becomes its logo image linked to brandUrl, with brandName as
                        // the alt text.
                        sb.AppendLine("<a href=\"" + dr["brandUrl"] + "\"><img src=\"" + dr["brandLogo"] + "\" alt=\"" + dr["brandName"] + "\" /></a>");
                    }
                    sb.AppendLine("</div>");
                }
            }
            catch
            {
            }
            return sb;
        }

    }
}
