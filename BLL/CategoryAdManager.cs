/*
 * Forwards category-ad reads and writes to CategoryAdService. Each method constructs its own
 * service and returns whatever it yields, with no state kept between calls.
 */
using System.Data;
using Models;
using DAL;

namespace BLL
{
    public class CategoryAdManager
    {
        /// <summary>
        /// 获取指定类别的广告
        /// </summary>
        /// <param name="category">传入广告类别</param>
        /// <returns>返回指定广告类别的记录集</returns>
        public DataTable GetCategoryAdByCategory(string category)
        {
            // The category string goes to the service untouched; no trimming or empty check
            // happens at this layer.
            CategoryAdService adService = new CategoryAdService();
            return adService.GetCategoryAdByCategory(category);
        }

        /// <summary>
        /// 添加广告
        /// </summary>
        public bool AddCategoryAd(CategoryAd categoryAd)
        {
            CategoryAdService adService = new CategoryAdService();
            return adService.AddCategoryAd(categoryAd);
        }

        /// <summary>
        /// 修改广告
        /// </summary>
        public bool ModifyCategoryAd(CategoryAd categoryAd)
        {
            CategoryAdService adService = new CategoryAdService();
            return adService.ModifyCategoryAd(categoryAd);
        }
    }
}
