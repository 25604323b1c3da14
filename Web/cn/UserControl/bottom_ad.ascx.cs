/*
 * Builds the HTML for a bottom banner, a link wrapping an image, from the bottom element of an XML
 * page file. The link URL, image source and alt text are read from that element's attributes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

using Models;
using BLL;

using System.Xml;

namespace Web.cn.UserControl
{
    public partial class bottom_ad : System.Web.UI.UserControl
    {
        /// <summary>
        /// Site-relative path, turned into a physical file path by Server.MapPath before loading.
        /// </summary>
        protected string xmlPagePath = "/cn/xml/page.xml";

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// 获取底部广告数据
        /// </summary>
        /// <returns>广告数据</returns>
        protected StringBuilder bottomAdBind()
        {
            StringBuilder strHtml = new StringBuilder();

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Page.Server.MapPath(xmlPagePath));

                // If the node is missing, the cast gives null and GetAttribute throws. The empty
                // catch then returns an empty builder, because nothing has been appended yet.
                XmlElement singleNode = (XmlElement)xmlDoc.SelectSingleNode("page_ad/bottom");
                
                strHtml.AppendLine("<div class=\"container marginbottom\">");
                strHtml.AppendLine("<a href=\"" + singleNode.GetAttribute("url") + "\">");
                strHtml.AppendLine("<img src=\"" + singleNode.GetAttribute("src") + "\" alt=\"" + singleNode.GetAttribute("alt") + "\" />");
                strHtml.AppendLine("</a>");
                strHtml.AppendLine("</div>");
            }
            catch { }

            return strHtml;
        }
    }
}
