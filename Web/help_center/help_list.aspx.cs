/*
 * Builds the help center page's HTML fragments as StringBuilders for the markup to emit: a contact
 * block read from an XML settings file, and two renderings of the same help article tree. Both
 * tree methods look up the 帮助中心 type under a fixed parent id in zh-CN and list its child types.
 * For each child type they fetch its articles through ArticleManager and link each one to
 * help_detail.html by id. Every method catches all exceptions and returns whatever it had appended
 * so far.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Models;
using BLL;
using System.Xml;

namespace Web.help_center
{
    /// <summary>
    ///help_list 的摘要说明
    /// </summary>
    public partial class help_list : System.Web.UI.Page
    {
        // 实例化一个文章类型Manager
        protected ArticleTypeManager atm = new ArticleTypeManager();
        // 实例化一个文章Manager
        protected ArticleManager am = new ArticleManager();

        // 设置网站基本信息XML设置文件物理路径
        protected string basicSetXmlPath = "/cn/xml/website_set.xml";

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 绑定信息
        /// </summary>
        /// <returns>StringBuilder</returns>
        protected StringBuilder InfoBind()
        {
            // Returned even when reading fails; if the file cannot be loaded the builder is empty.
            StringBuilder info = new StringBuilder();
            try
            {
                // 读取XML文件获取设置
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Server.MapPath(basicSetXmlPath));
                info.AppendLine("<dt>联系我们</dt>");
                // A missing node makes the cast yield null and GetAttribute throw, so output stops
                // after the lines already appended; without set/telephone only the 联系我们 heading is
                // returned.
                XmlElement telephoneXE = (XmlElement)xmlDoc.SelectSingleNode("set/telephone");
                info.AppendLine("<dd>免费热线：<strong>" + telephoneXE.GetAttribute("value") + "</strong></dd>");
                XmlElement emailXE = (XmlElement)xmlDoc.SelectSingleNode("set/enterprise_email");
                info.AppendLine("<dd>Email：" + emailXE.GetAttribute("value") + "</dd>");
            }
            catch
            {

            }
            return info;
        }

        /// <summary>
        /// 绑定帮助类型
        /// </summary>
        /// <returns>StringBuilder</returns>
        protected StringBuilder HelpTypeBind()
        {
            StringBuilder ht = new StringBuilder();
            try
            {
                ht.AppendLine("<dl>");

                // 获取"帮助中心"的ID
                string at = atm.GetArticleTypeByTypeNameAndParentIdAndLanguageVersion("帮助中心", "00000000-0000-0000-0000-000000000000", "zh-CN");

                //　获取帮助中心共有信息类型
                DataTable dt = atm.GetArticleTypeByParentTypeAndLanguageVersion(at, "zh-CN");
                // Each child type becomes a dt heading followed by its articles as dd links; a
                // type with no articles yields a heading only.
                foreach (DataRow dr in dt.Rows)
                {
                    ht.AppendLine("<dt><strong>" + dr["typeName"] + "</strong></dt>");
                    DataTable dt2 = am.GetAtricleByArticleTypeIdAndTop(dr["id"].ToString(), 0);
                    foreach (DataRow dr2 in dt2.Rows)
                        ht.AppendLine("<dd><a href=\"help_detail.html?id=" + dr2["id"] + "\">" + dr2["articleTilte"] + "</a></dd>");
                }
                ht.AppendLine("</dl>");
            }
            catch
            {

            }
            return ht;
        }

        /// <summary>
        /// 绑定帮助列表
        /// </summary>
        /// <returns>StringBuilder</returns>
        protected StringBuilder HelpListBind()
        {
            // Each call runs its own lookups, so rendering both trees queries the same types and
            // articles twice.
            StringBuilder hl = new StringBuilder();
            try
            {
                hl.AppendLine("<dl>");

                // 获取"帮助中心"的ID
                string at = atm.GetArticleTypeByTypeNameAndParentIdAndLanguageVersion("帮助中心", "00000000-0000-0000-0000-000000000000", "zh-CN");

                //　获取帮助中心共有信息类型
                DataTable dt = atm.GetArticleTypeByParentTypeAndLanguageVersion(at, "zh-CN");
                // Same lookups as HelpTypeBind, but each type renders as an h4 title with all its
                // links grouped in one p element.
                foreach (DataRow dr in dt.Rows)
                {
                    hl.AppendLine("<h4>" + dr["typeName"] + "</h4>");
                    DataTable dt2 = am.GetAtricleByArticleTypeIdAndTop(dr["id"].ToString(), 0);
                    hl.AppendLine("<p>");
                    foreach (DataRow dr2 in dt2.Rows)
                        hl.AppendLine("<a href=\"help_detail.html?id=" + dr2["id"] + "\">" + dr2["articleTilte"] + "</a>");
                    hl.AppendLine("</p>");
                }
                hl.AppendLine("</dl>");
            }
            catch
            {

            }
            return hl;
        }
    }
}
