using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 地区实例业务类
    /// </summary>
    public class RegionManager
    {

        /// <summary>
        /// 依据父地区及语言版本获取地区实例数据
        /// </summary>
        /// <param name="parentRegion">父地区</param>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>地区实例数据</returns>
        public DataTable GetRegionByParentRegionAndLanguageVersion(int parentRegion,string languageVersion)
        {
            // parentRegion is an int id passed on with languageVersion unchanged.
            return new RegionService().GetRegionByParentRegionAndLanguageVersion(parentRegion, languageVersion);
        }

        /// <summary>
        /// 依据编号获取地区实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>地区实例</returns>
        public DataTable GetRegionById(int id)
        {
            // Looks up one region by its own id.
            return new RegionService().GetRegionById(id);
        }

        /// <summary>
        /// 依据父地区与地区名称获取地区实例
        /// </summary>
        /// <param name="parentRegion">父地区</param>
        /// <param name="regionName">地区名称</param>
        /// <returns>地区实例</returns>
        public int GetRegionByParentRegionAndRegionName(int parentRegion,string regionName)
        {
            // Returns an int from the service, not a DataTable, unlike the other lookups in this
            // class.
            return new RegionService().GetRegionByParentRegionAndRegionName(parentRegion, regionName);
        }

        /// <summary>
        /// 添加地区
        /// </summary>
        /// <param name="Region">地区实例</param>
        /// <returns>bool值</returns>
        public bool AddRegion(Region region)
        {
            return new RegionService().AddRegion(region);
        }

        /// <summary>
        /// 修改地区
        /// </summary>
        /// <param name="Region">地区实例</param>
        /// <returns>bool值</returns>
        public bool ModifyRegion(Region region)
        {
            return new RegionService().ModifyRegion(region);
        }

        /// <summary>
        /// 删除地区
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteRegion(int id)
        {
            // Deletes by int id. There is no catch here, so service exceptions reach the caller.
            return new RegionService().DeleteRegion(id);
        }
    }
}
