using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 团购订单业务类
    /// </summary>
    public class GroupBuyOrderManager
    {
        /// <summary>
        /// 依据Where语句获取需要导出的订单
        /// </summary>
        /// <param name="item">Where语句</param>
        /// <returns>生成的订单数据</returns>
        public DataTable GetExportOrderByTerm(string item)
        {
            // item reaches the service exactly as received. Nothing in this layer inspects or
            // alters it.
            return new GroupBuyOrderService().GetExportOrderByTerm(item);
        }

        /// <summary>
        /// 依据Where语句获取订单总计及运费总计及商品成本售价总计
        /// </summary>
        /// <param name="term">Where语句</param>
        /// <returns>订单总件及运费总计及商品成本售价总计</returns>
        public DataTable GetSumOrderTotalAndBySumDeliveryAndSumCostPriceMoneyTerm(string term)
        {
            // term is likewise passed on as received. The result is a table of totals, not order
            // rows.
            return new GroupBuyOrderService().GetSumOrderTotalAndBySumDeliveryAndSumCostPriceMoneyTerm(term);
        }

        /// <summary>
        /// 依据用户标识及订单编号获取订单
        /// </summary>
        /// <param name="orderUser">用户标识</param>
        /// <param name="orderNo">订单编号</param>
        /// <returns>订单数据</returns>
        public DataTable GetGroupBuyOrderByOrderUserAndOrderNo(int orderUser,string orderNo)
        {
            // Needs both the user id and the order number. Neither is checked here.
            return new GroupBuyOrderService().GetGroupBuyOrderByOrderUserAndOrderNo(orderUser, orderNo);
        }

        /// <summary>
        /// 依据编号获取订单基本信息
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>订单基本信息数据</returns>
        public DataTable GetGroupBuyOrderById(int id)
        {
            return new GroupBuyOrderService().GetGroupBuyOrderById(id);
        }

        /// <summary>
        /// 依据订单号获取订单数据
        /// </summary>
        /// <param name="orderNo">订单号</param>
        /// <returns>订单数据</returns>
        public DataTable GetGroupBuyOrderInfoByOrderNo(string orderNo)
        {
            // Takes an order number, as GetGroupBuyOrderByOrderNo below does, but calls a
            // different service method.
            return new GroupBuyOrderService().GetGroupBuyOrderInfoByOrderNo(orderNo);
        }


        /// <summary>
        /// 依据订单编号获取订单数据
        /// </summary>
        /// <param name="orderNo">订单编号</param>
        /// <returns>订单数据</returns>
        public DataTable GetGroupBuyOrderByOrderNo(string orderNo)
        {
            // See the note on GetGroupBuyOrderInfoByOrderNo above. The two calls are separate.
            return new GroupBuyOrderService().GetGroupBuyOrderByOrderNo(orderNo);
        }

        /// <summary>
        /// 添加订单
        /// </summary>
        /// <param name="groupBuyOrder">订单实例</param>
        /// <returns>bool值</returns>
        public bool AddGroupBuyOrder(GroupBuyOrder groupBuyOrder)
        {
            return new GroupBuyOrderService().AddGroupBuyOrder(groupBuyOrder);
        }

        /// <summary>
        /// 依据编号更改订单
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="orderStatus">订单状态</param>
        /// <param name="deliveryStatus">配送状态</param>
        /// <param name="payStatus">付款状态</param>
        /// <returns>bool值</returns>
        public bool BulkModifyGroupBuyOrderById(int id, string orderStatus, string deliveryStatus, string payStatus)
        {
            // The statuses are strings here, while the methods keyed by order number below take
            // ints.
            return new GroupBuyOrderService().BulkModifyGroupBuyOrderById(id, orderStatus, deliveryStatus, payStatus);
        }

        /// <summary>
        /// 依据订单编号更改付款状态
        /// </summary>
        /// <param name="orderNo">订单编号</param>
        /// <param name="payStatus">付款状态</param>
        /// <returns>bool值</returns>
        public bool ModifyPayStatusByOrderNo(string orderNo, int payStatus)
        {
            // payStatus is an int passed on as given. Its allowed values are decided by the
            // service.
            return new GroupBuyOrderService().ModifyPayStatusByOrderNo(orderNo, payStatus);
        }

        /// <summary>
        /// 依据订单编号更改订单状态
        /// </summary>
        /// <param name="orderNo">订单编号</param>
        /// <param name="orderStatus">订单状态</param>
        /// <returns>bool值</returns>
        public bool ModifyOrderStatusByOrderNo(string orderNo, int orderStatus)
        {
            return new GroupBuyOrderService().ModifyOrderStatusByOrderNo(orderNo, orderStatus);
        }

        /// <summary>
        /// 依据订单编号更改付款方式
        /// </summary>
        /// <param name="orderNo">订单编号</param>
        /// <param name="payment">付款方式</param>
        /// <param name="payBank">付款银行</param>
        /// <returns>bool值</returns>
        public bool ModifyPaymentByOrderNo(string orderNo,string payment, string payBank)
        {
            // payment and payBank are both strings passed on in order, so a swap compiles
            // silently.
            return new GroupBuyOrderService().ModifyPaymentByOrderNo(orderNo,payment, payBank);
        }

        /// <summary>
        /// 依据订单编号更改订单状态及配送状态
        /// </summary>
        /// <param name="orderNo">订单编号</param>
        /// <param name="orderStatus">订单状态</param>
        /// <param name="deliveryStatus">配送状态</param>
        /// <returns>bool值</returns>
        public bool ModifyOrderStatusAndDeliveryStatusByOrderNo(string orderNo,int orderStatus,int deliveryStatus)
        {
            // Updates both statuses in one service call. The bool is returned unchanged.
            return new GroupBuyOrderService().ModifyOrderStatusAndDeliveryStatusByOrderNo(orderNo, orderStatus, deliveryStatus);
        }

        /// <summary>
        /// 更改订单
        /// </summary>
        /// <param name="groupBuyOrder">订单实例</param>
        /// <returns>bool值</returns>
        public bool ModifyGroupBuyOrder(GroupBuyOrder groupBuyOrder)
        {
            // Updates from the whole instance rather than from single fields.
            return new GroupBuyOrderService().ModifyGroupBuyOrder(groupBuyOrder);
        }
    }
}
