using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 文章业务类
    /// </summary>
    public class ArticleManager
    {
        /// <summary>
        /// 依据文章类别编号及Top获取文章
        /// </summary>
        /// <param name="articleTypeId">文章类别编号</param>
        /// <param name="top">Top前n项</param>
        /// <returns>文章数据</returns>
        public DataTable GetAtricleByArticleTypeIdAndTop(string articleTypeId, int top)
        {
            // A new ArticleService is made on every call. top is not checked here, so zero or
            // negative values reach the service unchanged.
            return new ArticleService().GetAtricleByArticleTypeIdAndTop(articleTypeId, top);
        }

        /// <summary>
        /// 依据编号获取文章
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>文章数据</returns>
        public DataTable GetArticleById(int id)
        {
            return new ArticleService().GetArticleById(id);
        }

        /// <summary>
        /// 添加文章
        /// </summary>
        /// <param name="Article">文章实例</param>
        /// <returns>bool值</returns>
        public bool AddArticle(Article article)
        {
            // The service's bool is returned as is. There is no catch here, so any exception from
            // the service reaches the caller.
            return new ArticleService().AddArticle(article);
        }

        /// <summary>
        /// 修改文章
        /// </summary>
        /// <param name="Article">文章实例</param>
        /// <returns>bool值</returns>
        public bool ModifyArticle(Article article)
        {
            return new ArticleService().ModifyArticle(article);
        }

        /// <summary>
        /// 删除文章
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteArticle(int id)
        {
            // Deletes by int id, while article type ids in ArticleTypeManager are strings.
            return new ArticleService().DeleteArticle(id);
        }
    }
}
