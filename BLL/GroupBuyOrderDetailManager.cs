/*
 * Forwards group-buy order-detail reads by order number, and detail inserts, to
 * GroupBuyOrderDetailService, with one new service per call.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class GroupBuyOrderDetailManager
    {
        /// <summary>
        /// The order number is a string key, passed on without trimming.
        /// </summary>
        public DataTable GetGroupBuyOrderDetailByOrderNo(string orderNo)
        {
            var groupBuyOrderDetailService = new GroupBuyOrderDetailService();
            return groupBuyOrderDetailService.GetGroupBuyOrderDetailByOrderNo(orderNo);
        }

        public bool AddGroupBuyOrderDetail(GroupBuyOrderDetail groupBuyOrderDetail)
        {
            var groupBuyOrderDetailService = new GroupBuyOrderDetailService();
            return groupBuyOrderDetailService.AddGroupBuyOrderDetail(groupBuyOrderDetail);
        }
    }
}
