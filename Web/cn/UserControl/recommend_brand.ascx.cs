using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Text;
using BLL;

namespace Web.cn.UserControl
{
    public class recommend_brand : System.Web.UI.UserControl
    {
        protected BrandManager bm = new BrandManager();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 推荐品牌绑定
        /// </summary>
        /// <returns>品牌列表</returns>
        protected StringBuilder RecommendBrandBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dt = bm.GetBrandByLanguage("zh-CN");
                if (dt.Rows.Count > 0)
                {
                    sb.AppendLine("<div class=\"recommend_brand\">");
                    sb.AppendLine("<h6>推荐品牌</h6>");
                    sb.AppendLine("<ul>");
                    foreach (DataRow dr in dt.Rows)
                    {
                        sb.AppendLine("<li><a href=\"/cn/goods_list.html?bid=" + dr["id"] + "\"><img src=\"" + dr["brandLogo"] + "\" alt=\"" + dr["brandName"] + "\" /></a></li>");
                    }
                    sb.AppendLine("</ul>");
                    sb.AppendLine("<div class=\"clear\"></div>");
                    sb.AppendLine("</div>");
                }
            }
            catch { }
            return sb;
        }
    }
}
