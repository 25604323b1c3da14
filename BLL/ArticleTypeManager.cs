using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 文章类别业务类
    /// </summary>
    public class ArticleTypeManager
    {
        /// <summary>
        /// 依据类别名称及父标识及语种版本及是否显示获取编号
        /// </summary>
        /// <param name="typeName">类别名称</param>
        /// <param name="parentId">父标识</param>
        /// <param name="languageVersion">语种版本</param>
        /// <param name="isShow">是否显示</param>
        /// <returns>文章类别编号</returns>
        public string GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow(string typeName, string parentId, string languageVersion, int isShow)
        {
            // Article type ids are strings throughout this class. This lookup by name, parent,
            // language and isShow returns a string id, not a row.
            return new ArticleTypeService().GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow(typeName, parentId, languageVersion, isShow);
        }


        /// <summary>
        /// 依据编号获取文章类别
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>文章类别数据</returns>
        public DataTable GetArticleTypeById(string id)
        {
            // id is a string and is passed on unchanged. Nothing in this layer parses it or checks
            // it for empty.
            return new ArticleTypeService().GetArticleTypeById(id);
        }

        /// <summary>
        /// 依据父类别与语言版本获取文章类别
        /// </summary>
        /// <param name="parentId">父编号</param>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>文章类别数据</returns>
        public DataTable GetArticleTypeByParentTypeAndLanguageVersion(string parentId,string languageVersion)
        {
            // parentId comes before languageVersion. Both are strings, so swapping them still
            // compiles.
            return new ArticleTypeService().GetArticleTypeByParentTypeAndLanguageVersion(parentId, languageVersion);
        }

        /// <summary>
        /// 依据父类别与是否显示获取文章类别
        /// </summary>
        /// <param name="parentId">父编号</param>
        /// <param name="isShow">是否显示</param>
        /// <returns>文章类别数据</returns>
        public DataTable GetArticleTypeByParentTypeAndIsShow(string parentId, int isShow)
        {
            // isShow is an int flag passed on as given. The service decides which values it
            // accepts.
            return new ArticleTypeService().GetArticleTypeByParentTypeAndIsShow(parentId, isShow);
        }

        /// <summary>
        /// 依据文章类别名称及父编号及语言版本获取文章类别编号
        /// </summary>
        /// <param name="typeName">文章类别名称</param>
        /// <param name="parentId">父编号</param>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>文章类别编号</returns>
        public string GetArticleTypeByTypeNameAndParentIdAndLanguageVersion(string typeName, string parentId, string languageVersion)
        {
            // Despite its name, this returns a string id rather than a table. It is the same
            // lookup as above but without the isShow filter.
            return new ArticleTypeService().GetArticleTypeByTypeNameAndParentIdAndLanguageVersion(typeName, parentId, languageVersion);
        }

        /// <summary>
        /// 添加文章类别
        /// </summary>
        /// <param name="articleType">文章类别实例</param>
        /// <returns>bool值</returns>
        public bool AddArticleType(ArticleType articleType)
        {
            return new ArticleTypeService().AddArticleType(articleType);
        }

        /// <summary>
        /// 修改文章类别
        /// </summary>
        /// <param name="articleType">文章类别实例</param>
        /// <returns>bool值</returns>
        public bool ModifyArticleType(ArticleType articleType)
        {
            return new ArticleTypeService().ModifyArticleType(articleType);
        }

        /// <summary>
        /// 删除文章类别
        /// </summary>
        /// <param name="id">文章类别</param>
        /// <returns>bool值</returns>
        public bool DeleteArticleType(string id)
        {
            // Deletes by string id. The service's result is returned unchanged and exceptions are
            // not caught here.
            return new ArticleTypeService().DeleteArticleType(id);
        }
    }
}
