using System;
using System.Web;
using System.Web.UI;
using System.Text;
using System.Xml;

namespace Web.cn.UserControl
{
    public class top_ad : System.Web.UI.UserControl
    {
        protected string xmlPagePath = "/cn/xml/page.xml";

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 获取顶部广告数据
        /// </summary>
        /// <returns>广告数据</returns>
        protected StringBuilder TopAdBind()
        {
            StringBuilder strHtml = new StringBuilder();

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Page.Server.MapPath(xmlPagePath));

                XmlElement singleNode = (XmlElement)xmlDoc.SelectSingleNode("page_ad/top");

                strHtml.AppendLine("<div class=\"container\">");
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
