/*
 * Finds the active template's stylesheet path by reading a site XML file and returning the cssSrc
 * attribute of the first child of templateCss whose isShow is "true"; with no match or on any
 * failure it returns an empty string.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Models;
using BLL;
using System.Xml;

namespace Web.Old_App_Code
{
    /// <summary>
    /// 模板加载
    /// </summary>
    public class TemplateLoad
    {
        // 设置模板XMl设置文件物理路径
        protected string templateXmlPath = "/xml/template.xml";

        /// <summary>
        /// 模板CSS加载
        /// </summary>
        /// <returns>模板CSS</returns>
        public string TemplateCssLoad()
        {
            string cssSrc = "";
            try
            {
                // 判断当前模板是哪个并获取对应CSS文件路径
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(HttpContext.Current.Server.MapPath(templateXmlPath));

                // The root element must be named templateCss; otherwise SelectSingleNode returns
                // null, the exception is caught and cssSrc stays empty.
                XmlNodeList nodeList = xmlDoc.SelectSingleNode("templateCss").ChildNodes;
                XmlElement xmlEle;
                foreach (XmlNode xn in nodeList)
                {
                    xmlEle = (XmlElement)xn;
                    // Compared as exact text, so "True" does not match; the first match wins.
                    if (xmlEle.GetAttribute("isShow") == "true")
                    {
                        cssSrc = xmlEle.GetAttribute("cssSrc");
                        break;
                    }
                }
            }
            catch
            {

            }
            return cssSrc;
        }
    }
}
