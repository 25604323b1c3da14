/*
 * Builds the option lists for an advanced search page as HTML strings. BrandBind writes one option
 * per brand. CategoryBind walks the category tree depth-first through RecursionCategory, so each
 * child follows its parent and is indented by its depth. Both query the business layer for zh-CN
 * and return whatever was appended before any exception was thrown.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using BLL;
namespace Web.cn
{
    public class advanced_search : System.Web.UI.Page
    {
        protected Web.cn.UserControl.header Header1;
        protected Web.cn.UserControl.footer Footer1;
        protected BrandManager bm = new BrandManager();
        protected CategoryManager cm = new CategoryManager();
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 绑定品牌
        /// </summary>
        /// <returns></returns>
        protected StringBuilder BrandBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dt = bm.GetBrandByLanguage("zh-CN");
                foreach (DataRow dr in dt.Rows)
                {
                    // Each option takes the row's id as its value and brandName as its text.
                    sb.AppendLine("<option value=\"" + dr["id"] + "\">" + dr["brandName"] + "</option>");
                }
            }
            catch { }
            return sb;
        }
        /// <summary>
        /// 绑定栏目
        /// </summary>
        /// <returns></returns>
        protected StringBuilder CategoryBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // Recursion starts at this fixed parent id, and every level below it is appended
                // into the same builder.
                RecursionCategory(sb,"00000000-0000-0000-0000-000000000000", "zh-CN");
            }
            catch { }
            return sb;
        }
        private void RecursionCategory(StringBuilder sb, string parentCategory, string languageVersion)
        {
            // The final argument 1 limits the result to categories flagged as shown, and an empty
            // result ends this branch of the recursion.
            DataTable dt = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(parentCategory, languageVersion, 1);
            if (dt.Rows.Count > 0)
            {
                string str;
                int depth;
                foreach (DataRow dr in dt.Rows)
                {
                    str = "";
                    depth = Convert.ToInt32(dr["depth"]);
                    // Depth 2, for example, prefixes eight &nbsp; and then ┣ to the name, while
                    // depth 0 gets no prefix.
                    if (depth > 0)
                    {
                        for (int i = 0; i < depth; i++)
                        {
                            str += "&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        str += "┣";
                    }
                    sb.AppendLine("<option value=\""+dr["categoryIdentity"].ToString()+"\">"+str+dr["categoryName"].ToString()+"</option>");
                    // Children are fetched by the row's id, while the option value uses
                    // categoryIdentity, so the two columns play different roles.
                    RecursionCategory(sb, dr["id"].ToString(), languageVersion);
                }
            }
        }
    }
}
