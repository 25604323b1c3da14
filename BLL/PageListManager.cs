/*
 * Passes a PageList object to PageListService and returns the table it produces, making a new
 * service on each call.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class PageListManager
    {
        /// <summary>
        /// 获取指定数组中的记录
        /// </summary>
        /// <param name="pageList">传入分页数组</param>
        /// <returns>返回分页数组记录集</returns>
        public DataTable GetPageList(PageList pageList)
        {
            PageListService dal = new PageListService();
            return dal.GetPageList(pageList);
        }
    }
}
