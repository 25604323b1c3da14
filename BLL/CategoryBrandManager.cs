using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 类别品牌实例业务类
    /// </summary>
    public class CategoryBrandManager
    {
        /// <summary>
        /// 依据商品类别获取类别品牌
        /// </summary>
        /// <param name="category">商品类别</param>
        /// <returns>类别品牌实例</returns>
        public DataTable GetCategoryBrandByCategory(int category)
        {
            // Looks up by category id as an int. This class offers only add and delete, with no
            // modify.
            return new CategoryBrandService().GetCategoryBrandByCategory(category);
        }

        /// <summary>
        /// 添加类别品牌实例
        /// </summary>
        /// <param name="categoryBrand">类别品牌实例</param>
        /// <returns>bool值</returns>
        public bool AddCategoryBrand(CategoryBrand categoryBrand)
        {
            return new CategoryBrandService().AddCategoryBrand(categoryBrand);
        }

        /// <summary>
        /// 删除类别品牌实例
        /// </summary>
        /// <param name="id">类别品牌实例编号</param>
        /// <returns>bool值</returns>
        public bool DeleteCategoryBrand(int id)
        {
            // Deletes one link by its own id, not by category or brand.
            return new CategoryBrandService().DeleteCategoryBrand(id);
        }
    }
}
