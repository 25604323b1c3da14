/*
 * Builds the HTML of one news article for the page, looked up by the id query-string value. Only
 * the first returned row is used, and its title, creation time, click count, author and content
 * are concatenated into the markup as stored.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Models;
using BLL;
using Web.Old_App_Code;

namespace Web.news_center
{
    public partial class news_detail : System.Web.UI.Page
    {
        protected ArticleManager am = new ArticleManager();
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// 显示新闻内容
        /// </summary>
        /// <returns></returns>
        protected StringBuilder ArticleBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.AppendLine("<div class=\"article\">");
                // Without an id, the result is just an empty article div.
                if (Request.QueryString["id"] != null) //新闻详情
                {
                    // A non-numeric id makes Convert.ToInt32 throw. The catch swallows it, and the
                    // builder is returned holding only the opening div.
                    DataTable dt = am.GetArticleById(Convert.ToInt32(Request.QueryString["id"]));
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        sb.AppendLine("<h1>" + dr["articleTilte"] + "</h1>");
                        sb.AppendLine("<span class=\"time\">发布时间：<strong>" + dr["createTime"] + "</strong> 点击率：<strong>" + dr["clickCount"] + "</strong>作者：<strong>" + dr["author"] + "</strong></span>");
                        sb.AppendLine("<p>" + dr["articleContent"] + "</p>");
                    }                    
                }           
                sb.AppendLine("</div>");
            }
            catch
            {
            }
            return sb;
        }
    }
}
