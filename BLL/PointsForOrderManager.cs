/*
 * Forwards points-order counts, sums, lookups, inserts and status updates to
 * PointsForOrderService. Its methods mirror OrderManager's names and argument patterns but act on
 * PointsForOrder through a different service. Each call builds a new service and returns its
 * result unchanged.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class PointsForOrderManager
    {
        /// <summary>
        /// Returns an int from the service for the given pointsFor value.
        /// </summary>
        public int GetCountByPointsFor(int pointsFor)
        {
            var manager = new PointsForOrderService();
            return manager.GetCountByPointsFor(pointsFor);
        }

        /// <summary>
        /// Returns an int, while OrderManager's comparable sums return a decimal or a DataTable.
        /// </summary>
        public int GetOrderSumIntegralByTerm(string term)
        {
            var manager = new PointsForOrderService();
            return manager.GetOrderSumIntegralByTerm(term);
        }

        public DataTable GetOrderByOrderUserAndOrderNo(int orderUser, string orderNo)
        {
            var manager = new PointsForOrderService();
            return manager.GetOrderByOrderUserAndOrderNo(orderUser,orderNo);
        }

        public DataTable GetOrderById(int id)
        {
            var manager = new PointsForOrderService();
            return manager.GetOrderById(id);
        }

        /// <summary>
        /// Unlike OrderManager.GetOrderInfoByOrderNo, this one also takes orderUser, passed second
        /// after the order number.
        /// </summary>
        public DataTable GetOrderInfoByOrderNo(string orderNo,int orderUser)
        {
            var manager = new PointsForOrderService();
            return manager.GetOrderInfoByOrderNo(orderNo,orderUser);
        }

        public bool AddOrder( PointsForOrder pointsForOrder)
        {
            var manager = new PointsForOrderService();
            return manager.AddOrder(pointsForOrder);
        }

        /// <summary>
        /// The three statuses are strings here, as in OrderManager, while the single-status updates
        /// take ints.
        /// </summary>
        public bool BulkModifyOrderById(int id, string orderStatus, string deliveryStatus, string payStatus)
        {
            var manager = new PointsForOrderService();
            return manager.BulkModifyOrderById(id, orderStatus, deliveryStatus, payStatus);
        }

        public bool ModifyPayStatusByOrderNo(string orderNo, int payStatus)
        {
            var manager = new PointsForOrderService();
            return manager.ModifyPayStatusByOrderNo(orderNo, payStatus);
        }

        public bool ModifyOrderStatusByOrderNo(string orderNo, int orderStatus)
        {
            var manager = new PointsForOrderService();
            return manager.ModifyOrderStatusByOrderNo(orderNo, orderStatus);
        }

        public bool ModifyOrderStatusAndDeliveryStatusByOrderNo(string orderNo, int orderStatus, int deliveryStatus)
        {
            var manager = new PointsForOrderService();
            return manager.ModifyOrderStatusAndDeliveryStatusByOrderNo(orderNo,orderStatus,deliveryStatus);
        }

        /// <summary>
        /// Lower-case modifyOrder takes a whole PointsForOrder; this class has no
        /// ModifyPaymentByOrderNo counterpart.
        /// </summary>
        public bool modifyOrder(PointsForOrder pointsForOrder)
        {
            var manager = new PointsForOrderService();
            return manager.modifyOrder(pointsForOrder);
        }
    }
}
