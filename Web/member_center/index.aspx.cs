/*
 * The member center home page sends visitors without a session user to the login page, with the
 * current address as the return path. TopAdBind reads the "page_ad/top" element of the XML file at
 * xmlPagePath and writes a container holding a linked image built from its url, src and alt
 * attributes.
 */
using BLL;
using Models;
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;

namespace Web.member_center
{
    public partial class index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {            
            if (HttpContext.Current.Session["user"] == null)
                Response.Redirect("/web_login.html?ru=" + HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
        }

        #region 顶部广告板块
        //顶部广告板块
        protected StringBuilder TopAdBind()
        {
            //声明一个StringBuilder对象stb
            StringBuilder stb = new StringBuilder();
            try
            {
                //加载当前广告栏目配置文件
                XmlDocument xmlDoc = new XmlDocument();
                // Server.MapPath turns the virtual path into a file path on the server.
                xmlDoc.Load(Server.MapPath(xmlPagePath));
                // If the element is missing, xe is null. The first GetAttribute call then throws
                // into the empty catch, which returns only the opening container div.
                XmlElement xe = (XmlElement)xmlDoc.SelectSingleNode("page_ad/top");
                //顶部广告板块HTML代码
                stb.AppendLine("<div class=\"container\">");
                // An absent attribute gives an empty string, so the link or image is written with
                // an empty value.
                stb.AppendLine("<a href=\""+xe.GetAttribute("url")+"\">");
                stb.AppendLine("<img src=\""+xe.GetAttribute("src")+"\" alt=\""+xe.GetAttribute("alt")+"\" />");
                stb.AppendLine("</a>");
                stb.AppendLine("</div>");
            }
            catch
            { }
            return stb;
        }
        #endregion

        /// <summary>
        /// This is an application-root virtual path that is resolved through Server.MapPath.
        /// </summary>
        protected string xmlPagePath = "/xml/page.xml";
    }
}
