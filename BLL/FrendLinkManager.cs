using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 友情链接实例业务类
    /// </summary>
    public class FrendLinkManager
    {
        /// <summary>
        /// 依据语种平台获取友情链接实例
        /// </summary>
        /// <returns>友情链接实例</returns>
        public DataTable GetFrendLinkByLanguageVersion(string languageVersion)
        {
            // Filters by language only. A new FrendLinkService is made per call.
            return new FrendLinkService().GetFrendLinkByLanguageVersion(languageVersion);
        }

        /// <summary>
        /// 依据编号获取友情链接实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>友情链接实例</returns>
        public DataTable GetFrendLinkById(int id)
        {
            // Looks up by int id and returns the service's table as is.
            return new FrendLinkService().GetFrendLinkById(id);
        }

        /// <summary>
        /// 添加友情链接实例
        /// </summary>
        /// <param name="frendLink">友情链接实例</param>
        /// <returns>bool值</returns>
        public bool AddFrendLink(FrendLink frendLink)
        {
            return new FrendLinkService().AddFrendLink(frendLink);
        }

        /// <summary>
        /// 修改友情链接实例
        /// </summary>
        /// <param name="frendLink">友情链接实例</param>
        /// <returns>bool值</returns>
        public bool ModifyFrendLink(FrendLink frendLink)
        {
            return new FrendLinkService().ModifyFrendLink(frendLink);
        }

        /// <summary>
        /// 删除友情链接实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteFrendLink(int id)
        {
            // Deletes by int id. Exceptions from the service are not caught here.
            return new FrendLinkService().DeleteFrendLink(id);
        }
    }
}
