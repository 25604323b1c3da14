/*
 * Renders the news center list page. ArticleTypeBind outputs a two-level menu of the 资讯中心 child
 * types, each linking back here with ?at=, and ArticleBind outputs one page of articles from
 * view_article plus a pager. The two share the at field: ArticleTypeBind sets it to the 资讯中心 id,
 * and ArticleBind filters on it unless the query string supplies at. Both return partial output on
 * any exception.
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

namespace Web.news_center
{
    /// <summary>
    /// 资讯列表
    /// </summary>
    public partial class new_list : System.Web.UI.Page
    {
        // 实例化一个文章类型Manager
        protected ArticleTypeManager atm = new ArticleTypeManager();
        // 实例化一个文章Manager
        protected ArticleManager am = new ArticleManager();
        // 实例化一个分页Manager
        protected PageListManager plm = new PageListManager();

        // 实例化一个分页Models
        protected PageList pl = new PageList();

        // 初始化变量
        protected int pageSize = 20;
        /// <summary>
        /// Used when the query string has no p; a non-numeric p makes Convert.ToInt32 throw and the
        /// list comes back empty.
        /// </summary>
        protected int pageIndex = 1;
        protected string order = "createTime";
        protected int ot = 1;
        protected int total = 0;
        protected string at = "";

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 绑定文章类型
        /// </summary>
        /// <returns>StringBuilder</returns>
        protected StringBuilder ArticleTypeBind()
        {
            StringBuilder atc = new StringBuilder();
            try
            {
                // 获取"资讯中心"的ID
                at = atm.GetArticleTypeByTypeNameAndParentIdAndLanguageVersion("资讯中心", "00000000-0000-0000-0000-000000000000", "zh-CN");

                //　获取资讯类型
                atc.AppendLine("<dl>");
                DataTable dt = atm.GetArticleTypeByParentTypeAndLanguageVersion(at, "zh-CN");
                foreach (DataRow dr in dt.Rows)
                {
                    atc.AppendLine("<dt><strong><a href=\"?at=" + dr["id"] + "\">" + dr["typeName"] + "</a></strong></dt>");
                    // Only two levels are listed: children of each child type are fetched, but not
                    // theirs.
                    DataTable dt2 = atm.GetArticleTypeByParentTypeAndLanguageVersion(dr["id"].ToString(), "zh-CN");
                    foreach (DataRow dr2 in dt2.Rows)
                        atc.AppendLine("<dd><a href=\"?at=" + dr2["id"] + "\">" + dr2["typeName"] + "</a></dd>");
                }
                atc.AppendLine("</dl>");
            }
            catch
            {

            }
            return atc;
        }

        /// <summary>
        /// 绑定文章
        /// </summary>
        /// <returns>StringBuilder</returns>
        protected StringBuilder ArticleBind()
        {
            StringBuilder article = new StringBuilder();
            try
            {
                // 获取URL参数  判断当前页
                if (Request.QueryString["p"] != null)
                    pageIndex = Convert.ToInt32(Request.QueryString["p"]);

                // A query-string at replaces the id set by ArticleTypeBind; with neither, at stays
                // empty.
                if (Request.QueryString["at"] != null)
                    at = Request.QueryString["at"];

                // 指定分页控件属性
                pl.TblName = "view_article";
                // createTime is converted with style 121 and cut to 10 characters, leaving a
                // yyyy-mm-dd date.
                pl.StrGetFields = "id,articleTilte,typeIdentity,typeName,clickCount,convert(nvarchar(10),createTime,121) as createTime";
                pl.FldName = order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                // With DoCount 1 the first GetPageList call is read for a Total column in its
                // first row; DoCount is reset to 0 before the second call, which supplies the page
                // rows.
                pl.DoCount = 1;
                pl.OrderType = ot;
                // Single quotes are doubled to fit the quoted literals. For at = "abc" the filter
                // is (parentIdStr like '%abc%' or atId='abc') and languageVersion='zh-CN'; an
                // empty at gives like '%%', matching every non-null parentIdStr.
                string safeAt = at.Replace("'", "''");
                pl.StrWhere = "(parentIdStr like '%" + safeAt + "%' or atId='" + safeAt + "') and languageVersion='zh-CN'";

                // 获取记录总数
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                pl.DoCount = 0;

                // 获取记录集
                DataTable dt = plm.GetPageList(pl);

                // 文章输出
                article.AppendLine("<div class=\"new_class\">");
                article.AppendLine("<h5><strong>资讯列表</strong></h5>");
                article.AppendLine("<ul>");
                // An empty page shows a single notice item instead of articles.
                if (dt.Rows.Count > 0)
                {
                    // 循环读取记录
                    foreach (DataRow dr in dt.Rows)
                    {
                        // 打印到页面上
                        article.AppendLine("<li><span class=\"time\">[" + dr["createTime"] + "]</span><strong>[" + dr["typeName"] + "]</strong><a href=\"news_detail.html?id=" + dr["id"] + "\">" + dr["articleTilte"] + "</a></li>");
                    }
                }
                else
                    article.AppendLine("<li>没有找到任务记录！</li>");
                article.AppendLine("<ul>");
                article.AppendLine("</div>");

                // 绑定分页
                Old_App_Code.PageListNo pln = new Old_App_Code.PageListNo();
                // The pager is appended after the list, built from the total counted above and the
                // current page.
                article.AppendLine(pln.FrontDeskDisplayPage(total, pageSize, pageIndex).ToString());
            }
            catch
            {

            }
            return article;
        }
    }
}
