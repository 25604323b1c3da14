/*
 * Builds the HTML for a tabbed navigation box with a category tab and an optional brand tab.
 * CategoryBrand writes the tab headers and reads a module settings XML file to decide whether the
 * brand tab appears. It then emits nested category links and, when the brand tab is enabled, brand
 * logo links, all for "zh-CN". Rows come from the two manager fields. Any exception ends the
 * build, and the markup produced so far is returned.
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
using BLL;

namespace Web.cn.UserControl
{
    public class category_brand : System.Web.UI.UserControl
    {
        protected CategoryManager cm = new CategoryManager();
        protected BrandManager bm = new BrandManager();
        /// <summary>
        /// Site-root path, mapped to a file path by Server.MapPath on each CategoryBrand call.
        /// </summary>
        protected string moduleSetXmlPath = "/cn/xml/module_set.xml";

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected StringBuilder CategoryBrand()
        {
            StringBuilder sbCategoryList = new StringBuilder();

            try
            {
                sbCategoryList.AppendLine("<div class=\"pro_nav\">");
                sbCategoryList.AppendLine("<div class=\"content-box\">");
                sbCategoryList.AppendLine("<div class=\"content-box-header\">");
                sbCategoryList.AppendLine("<div class=\"more\"></div>");
                sbCategoryList.AppendLine("<ul class=\"content-box-tabs\">");
                sbCategoryList.AppendLine("<li><a href=\"#tab3\" class=\"default-tab\">热门分类</a></li>");

                XmlDocument xd = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities referenced by
                // the file.
                xd.XmlResolver = null;
                xd.Load(Server.MapPath(moduleSetXmlPath));

                XmlElement newElement = xd.SelectSingleNode("set/brand_category") as XmlElement;
                // If the set/brand_category node is missing, newElement is null, this call throws,
                // and the catch returns the partial markup. Only the exact string "true" shows the
                // brand tab.
                if (newElement.GetAttribute("isShow") == "true")
                {
                    sbCategoryList.AppendLine("<li><a href=\"#tab4\">" + newElement.GetAttribute("title") + "</a></li>");
                }

                sbCategoryList.AppendLine("</ul>");
                sbCategoryList.AppendLine("</div>");

                sbCategoryList.AppendLine("<div class=\"content-box-content\">");
                sbCategoryList.AppendLine("<div class=\"tab-content default-tab\" id=\"tab3\">");

                DataTable fdt = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow("00000000-0000-0000-0000-000000000000", "zh-CN", 1);
                foreach (DataRow fdr in fdt.Rows)
                {
                    sbCategoryList.AppendLine("<div class=\"pro_class\">");
                    sbCategoryList.AppendLine("<span class=\"one\">" + fdr["categoryName"] + "</span>");
                    sbCategoryList.AppendLine("<div class=\"class_list\">");

                    // Each category's children are queried by its id, one query per category, and
                    // linked by their categoryIdentity.
                    DataTable sdt = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(fdr["id"].ToString(), "zh-CN", 1);
                    for (int i = 0; i < sdt.Rows.Count; i++)
                    {
                        // The separator goes before every link but the first, so children A, B, C
                        // render as "A | B | C".
                        sbCategoryList.AppendLine("" + (i == 0 ? "" : " | ") + "<a href=\"/cn/goods_list.html?cid=" + sdt.Rows[i]["categoryIdentity"] + "\">" + sdt.Rows[i]["categoryName"] + "</a>");
                    }

                    sbCategoryList.AppendLine("</div>");
                    sbCategoryList.AppendLine("<div class=\"clear\"></div>");
                    sbCategoryList.AppendLine("</div>");
                }

                sbCategoryList.AppendLine("</div>");

                // Repeats the header check so the tab4 panel is written only when its tab link
                // was.
                if (newElement.GetAttribute("isShow") == "true")
                {
                    sbCategoryList.AppendLine("<div class=\"tab-content\" id=\"tab4\">");
                    sbCategoryList.AppendLine("<ul class=\"brand2\">");

                    DataTable bdt = bm.GetBrandByLanguage("zh-CN");
                    foreach (DataRow bdr in bdt.Rows)
                    {
                        // Each brand links by id and shows its logo, with the brand name as alt
                        // text.
                        sbCategoryList.AppendLine("<li><a href=\"/cn/goods_list.html?bid=" + bdr["id"] + "\"><img src=\"" + bdr["brandLogo"] + "\" alt=\"" + bdr["brandName"] + "\" /></a></li>");
                    }

                    sbCategoryList.AppendLine("</ul>");
                    sbCategoryList.AppendLine("<div class=\"clear\"></div>");
                    sbCategoryList.AppendLine("</div>");
                }

                // Closes content-box-content, content-box and pro_nav, opened at the top.
                sbCategoryList.AppendLine("</div>");
                sbCategoryList.AppendLine("</div>");
                sbCategoryList.AppendLine("</div>");


            }
            catch
            { }
            // Returned after a failure too, holding whatever was appended before it.
            return sbCategoryList;
        }
    }
}
