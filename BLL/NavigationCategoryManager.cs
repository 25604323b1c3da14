/*
 * Hands navigation-category reads, inserts and deletes to NavigationCategoryService, building a
 * new service object on each call and keeping no fields of its own.
 */
using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 商品类别实例业务类
    /// </summary>
    public class NavigationCategoryManager
    {
        /// <summary>
        /// 依据导航栏目获取商品类别实例
        /// </summary>
        /// <param name="navigationType">导航栏目</param>
        /// <param name="languageVersion">语种版本</param>
        /// <returns>商品类别实例</returns>
        public DataTable GetNavigationCategoryByNavigationTypeAndLanguageVersion(int navigationType,string languageVersion)
        {
            // The lookup needs both the navigation type id and the language version; both are
            // forwarded unchanged.
            return new NavigationCategoryService().GetNavigationCategoryByNavigationTypeAndLanguageVersion(navigationType, languageVersion);
        }

        /// <summary>
        /// 添加商品类别实例
        /// </summary>
        /// <param name="NavigationCategory">商品类别实例</param>
        /// <returns>bool值</returns>
        public bool AddNavigationCategory(NavigationCategory navigationCategory)
        {
            return new NavigationCategoryService().AddNavigationCategory(navigationCategory);
        }

        /// <summary>
        /// 删除商品类别实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteNavigationCategory(int id)
        {
            // Deletion is by row id, not by navigation type, and the service's bool is returned as
            // is.
            return new NavigationCategoryService().DeleteNavigationCategory(id);
        }
    }
}
