using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 类别业务类
    /// </summary>
    public class CategoryManager
    {
        /// <summary>
        /// 依据类别标识获取编号
        /// </summary>
        /// <param name="categoryIdentity">类别标识</param>
        /// <returns>类别编号</returns>
        public string GetCategoryIdByCategoryIdentity(int categoryIdentity)
        {
            // Maps the int categoryIdentity to the string category id. The two keys cannot be used
            // in place of each other in this class.
            return new CategoryService().GetCategoryIdByCategoryIdentity(categoryIdentity);
        }


        /// <summary>
        /// 依据编号获取类别
        /// </summary>
        /// <param name="id">类别编号</param>
        /// <returns>类别信息</returns>
        public DataTable GetCategoryById(string id)
        {
            // id is a string here, but AddCategory returns an int, so a new id must be made into a
            // string before it is used here.
            return new CategoryService().GetCategoryById(id);
        }


        /// <summary>
        /// 依据类别标识获取类别
        /// </summary>
        /// <param name="categoryIdentity">类别标识</param>
        /// <returns>类别信息</returns>
        public DataTable GetCategoryByCategoryIdentity(int categoryIdentity)
        {
            return new CategoryService().GetCategoryByCategoryIdentity(categoryIdentity);
        }

        /// <summary>
        /// 依据导航栏目和语言版本获取类别
        /// </summary>
        /// <param name="navigationType">导航栏目</param>
        /// <param name="languageVersion">语言版本</param>
        /// <param name="isShow">是否显示</param>
        /// <returns>类别</returns>
        public DataTable GetCategoryByNavigationTypeAndLanguageVersionAndIsShow(int navigationType, string languageVersion, int isShow)
        {
            // The navigationType, languageVersion and isShow filters are passed on in the order
            // given.
            return new CategoryService().GetCategoryByNavigationTypeAndLanguageVersionAndIsShow(navigationType,languageVersion, isShow);
        }


        /// <summary>
        /// 依据类别及是否显示及商品是否促销获取商品数
        /// </summary>
        /// <param name="cid">类别</param>
        /// <param name="languageVersion">语言版本</param>
        /// <param name="isPromote">商品是否促销</param>
        /// <returns>商品数</returns>
        public int GetCountByCaterotyAndLanguageVersionAndIsShowAndisPromote(string cid,string languageVersion,int isPromote)
        {
            // Takes only the isPromote flag, so any isShow filtering implied by the name is left
            // to the service.
            return new CategoryService().GetCountByCaterotyAndLanguageVersionAndIsShowAndisPromote(cid, languageVersion, isPromote);
        }

        /// <summary>
        /// 依据父编号和语言版本及是否显示获取类别信息
        /// </summary>
        /// <param name="parentId">父编号</param>
        /// <param name="languageVersion">语言版本</param>
        /// <param name="isShow">是否显示</param>
        /// <returns>类别数据</returns>
        public DataTable GetCategoryByParentIdAndLanguageVersionAndIsShow(string parentId, string languageVersion,int isShow)
        {
            // parentId comes before languageVersion, the reverse of BrandManager's order. Both are
            // strings, so a swap compiles silently.
            return new CategoryService().GetCategoryByParentIdAndLanguageVersionAndIsShow(parentId, languageVersion,isShow);
        }

        /// <summary>
        /// 添加类别
        /// </summary>
        /// <param name="category">类别</param>
        /// <returns>类别编号</returns>
        public int AddCategory(Category category)
        {
            // Returns the service's int rather than a bool.
            return new CategoryService().AddCategory(category);
        }

        /// <summary>
        /// 修改类别
        /// </summary>
        /// <param name="category">类别实例</param>
        /// <returns>bool值</returns>
        public bool ModifyCategory(Category category)
        {
            return new CategoryService().ModifyCategory(category);
        }


        /// <summary>
        /// 删除类别
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteCategory(string id)
        {
            // Deletes by string id and returns the service's result unchanged.
            return new CategoryService().DeleteCategory(id);
        }
    }
}
