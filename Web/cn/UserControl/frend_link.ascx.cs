/*
 * Builds the HTML for a scrolling strip of friendly-link logos for the zh-CN front end.
 * FrendLinkBins reads module_set.xml to decide whether the block is shown and what its two titles
 * are. It then fetches the zh-CN link rows through the manager and appends a wrapper div holding
 * one list item per row. It ends the block with a script tag under the current template folder.
 * Any exception while reading or building is swallowed, and whatever was appended so far is
 * returned.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Text;

namespace Web.cn.UserControl
{
    public class frend_link : System.Web.UI.UserControl
    {
        protected BLL.FrendLinkManager flm = new BLL.FrendLinkManager();
        /// <summary>
        /// Site-relative path, mapped to a disk path with Server.MapPath on each call to
        /// FrendLinkBins.
        /// </summary>
        protected string moduleSetXmlPath = "/cn/xml/module_set.xml";
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 前台模型-友情连接
        /// </summary>
        protected StringBuilder FrendLinkBins()
        {
            StringBuilder sb = new StringBuilder();

            //读取module_set.xml
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath(moduleSetXmlPath));
                // If the friendly_link node is missing, xe is null and the next line throws; the
                // catch swallows that, so an empty builder is returned.
                XmlElement xe = doc.SelectSingleNode("set/friendly_link") as XmlElement;
                // Only the exact lowercase string "true" shows the block; any other value or a
                // missing attribute gives empty output.
                if (xe.GetAttribute("isShow") == "true")
                {
                    DataTable dt = flm.GetFrendLinkByLanguageVersion("zh-CN");
                    sb.AppendLine("<div class=\"links\">");//最外层开始
                    sb.AppendLine("<h6 class=\"at\">" + xe.GetAttribute("cn_title") + "<span>" + xe.GetAttribute("en_title") + "</span></h6>");//标题

                    sb.AppendLine("<div class=\"infiniteCarousel\">");
                    sb.AppendLine("<div class=\"wrapper\">");//滚动图片外层

                    sb.AppendLine("<ul>");//ul开始
                    // One list item per row; an empty table still yields an empty ul inside the
                    // wrapper.
                    foreach (DataRow dr in dt.Rows)
                    {
                        sb.AppendLine("<li><a href=\"" + dr["linkUrl"] + "\" target=\"_blank\"><img alt=\"" + dr["linkName"] + "\" src=\"" + dr["linkLogo"] + "\" /></a></li>");
                    }
                    sb.AppendLine("</ul>");//ul结束

                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");

                    // The script path is plain concatenation of the template folder and
                    // js/indexmarque/marque.js, with no separator added.
                    string templateFolder = new Old_App_Code.TemplateLoad().TemplateCssLoad();
                    sb.AppendLine("<script type=\"text/javascript\" src=\"" + templateFolder + "js/indexmarque/marque.js\"></script>");//脚本js引用

                    sb.AppendLine("</div>");//最外层结束
                }
            }
            catch
            {
                //xml读取失败，跳过其他程序执行
            }

            return sb;
        }
    }
}
