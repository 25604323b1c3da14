using System;
using System.Web;
using System.Web.UI;
using System.Text;
using System.Xml;

namespace Web.cn.UserControl
{
    public class home_slides : System.Web.UI.UserControl
    {
        protected string homeXmlPath = "/cn/xml/home.xml";

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 首页轮播广告、轮播右侧广告及轮播底部广告绑定
        /// </summary>
        /// <returns>广告数据</returns>
        protected StringBuilder HomeSlidesBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Server.MapPath(homeXmlPath));

                sb.AppendLine("<div class=\"slides\">");
                //轮播广告
                sb.AppendLine("<ul class=\"slides_list\">");
                foreach (XmlNode node in xmlDoc.SelectSingleNode("home_ad/slides").ChildNodes)
                {
                    XmlElement xe = node as XmlElement;
                    if (xe == null)
                        continue;
                    sb.AppendLine("<li><a href=\"" + xe.GetAttribute("url") + "\" target=\"_blank\"><img src=\"" + xe.GetAttribute("src") + "\" alt=\"" + xe.GetAttribute("alt") + "\" /></a></li>");
                }
                sb.AppendLine("</ul>");
                //轮播广告右侧
                sb.AppendLine("<div class=\"slides_right\">");
                foreach (XmlNode node in xmlDoc.SelectSingleNode("home_ad/slides_right").ChildNodes)
                {
                    XmlElement xe = node as XmlElement;
                    if (xe == null)
                        continue;
                    sb.AppendLine("<a href=\"" + xe.GetAttribute("url") + "\" target=\"_blank\"><img src=\"" + xe.GetAttribute("src") + "\" alt=\"" + xe.GetAttribute("alt") + "\" /></a>");
                }
                sb.AppendLine("</div>");
                //轮播广告底部
                XmlElement bottom = (XmlElement)xmlDoc.SelectSingleNode("home_ad/slides_bottom");
                sb.AppendLine("<div class=\"slides_bottom\">");
                sb.AppendLine("<a href=\"" + bottom.GetAttribute("url") + "\" target=\"_blank\"><img src=\"" + bottom.GetAttribute("src") + "\" alt=\"" + bottom.GetAttribute("alt") + "\" /></a>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
            }
            catch { }
            return sb;
        }
    }
}
