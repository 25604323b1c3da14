using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 商品品牌实例业务类
    /// </summary>
    public class BrandManager
    {
        /// <summary>
        /// 依据语言版本获取商品品牌实例
        /// </summary>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>商品品牌实例</returns>
        public DataTable GetBrandByLanguage(string languageVersion)
        {
            // Filters by language only. A new BrandService is created on each call.
            return new BrandService().GetBrandByLanguage(languageVersion);
        }


        /// <summary>
        /// 依据语言版本获取商品品牌实例
        /// </summary>
        /// <param name="languageVersion">语言版本</param>
        /// <param name="parentId">父栏目</param>
        /// <returns>商品品牌实例</returns>
        public DataTable GetBrandByLanguageVersionAndParentId(string languageVersion,string parentId)
        {
            // languageVersion comes before parentId, the reverse of the order CategoryManager
            // uses. Both are strings, so a swap compiles silently.
            return new BrandService().GetBrandByLanguageVersionAndParentId(languageVersion, parentId);
        }

        /// <summary>
        /// 依据类别标识获取商品品牌实例
        /// </summary>
        /// <param name="categoryIdentity">类别标识</param>
        /// <returns>商品品牌实例</returns>
        public DataTable GetBrandByCategoryIdentity(int categoryIdentity)
        {
            // categoryIdentity is an int key, distinct from the string category ids used by
            // CategoryManager.
            return new BrandService().GetBrandByCategoryIdentity(categoryIdentity);
        }

        /// <summary>
        /// 依据编号获取商品品牌实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>商品品牌实例</returns>
        public DataTable GetBrandById(int id)
        {
            return new BrandService().GetBrandById(id);
        }

        /// <summary>
        /// 添加商品品牌实例
        /// </summary>
        /// <param name="brand">商品品牌实例</param>
        /// <returns>bool值</returns>
        public bool AddBrand(Brand brand)
        {
            return new BrandService().AddBrand(brand);
        }

        /// <summary>
        /// 修改商品品牌实例
        /// </summary>
        /// <param name="brand">商品品牌实例</param>
        /// <returns>bool值</returns>
        public bool ModifyBrand(Brand brand)
        {
            return new BrandService().ModifyBrand(brand);
        }

        /// <summary>
        /// 删除商品品牌实例
        /// </summary>
        /// <param name="id">要删除的实例编号</param>
        /// <returns>bool值</returns>
        public bool DeleteBrand(int id)
        {
            // Deletes by int id. The service's bool passes straight through and exceptions are not
            // caught.
            return new BrandService().DeleteBrand(id);
        }
    }
}
