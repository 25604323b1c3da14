/*
 * Forwards order queries, totals and status changes to OrderService. This covers term-based export
 * and sum queries, lookups by id, number or user, inserts, and several narrow update calls. Every
 * method makes a new OrderService and returns its value unchanged, so there is no shared state and
 * no required call order.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class OrderManager
    {
        /// <summary>
        /// The parameter is named item here, but it is the only string forwarded to
        /// GetExportOrderByTerm.
        /// </summary>
        public DataTable GetExportOrderByTerm(string item)
        {
            var orderService = new OrderService();
            return orderService.GetExportOrderByTerm(item);
        }

        public DataTable GetsumOrderTotalAndsumDeliveryMoneyByTerm( string term)
        {
            var orderService = new OrderService();
            return orderService.GetsumOrderTotalAndsumDeliveryMoneyByTerm(term);
        }

        /// <summary>
        /// Returns a decimal sum straight from the service, while the order-total and delivery sums
        /// above come back as a DataTable.
        /// </summary>
        public decimal GetSumCostPriceByTerm(string term)
        {
            var orderService = new OrderService();
            return orderService.GetSumCostPriceByTerm(term);
        }

        public DataTable GetOrderByOrderUserAndOrderNo(int orderUser, string orderNo)
        {
            var orderService = new OrderService();
            return orderService.GetOrderByOrderUserAndOrderNo(orderUser, orderNo);
        }

        public DataTable GetOrderById(int id)
        {
            var orderService = new OrderService();
            return orderService.GetOrderById(id);
        }

        /// <summary>
        /// GetOrderInfoByOrderNo and GetOrderByOrderNo are separate service queries on the same
        /// order number; what each row set holds is set in the service.
        /// </summary>
        public DataTable GetOrderInfoByOrderNo(string orderNo)
        {
            var orderService = new OrderService();
            return orderService.GetOrderInfoByOrderNo(orderNo);
        }

        public DataTable GetOrderByOrderNo(string orderNo)
        {
            var orderService = new OrderService();
            return orderService.GetOrderByOrderNo(orderNo);
        }

        public bool AddOrder(Order order)
        {
            var orderService = new OrderService();
            return orderService.AddOrder(order);
        }

        /// <summary>
        /// Takes the three statuses as strings, while the single-status updates below take ints.
        /// </summary>
        public bool BulkModifyOrderById(int id, string orderStatus, string deliveryStatus, string payStatus)
        {
            var orderService = new OrderService();
            return orderService.BulkModifyOrderById(id, orderStatus, deliveryStatus, payStatus);
        }

        public bool ModifyPayStatusByOrderNo(string orderNo, int payStatus)
        {
            var orderService = new OrderService();
            return orderService.ModifyPayStatusByOrderNo(orderNo, payStatus);
        }

        public bool ModifyOrderStatusByOrderNo(string orderNo, int orderStatus)
        {
            var orderService = new OrderService();
            return orderService.ModifyOrderStatusByOrderNo(orderNo, orderStatus);
        }

        /// <summary>
        /// payment and payBank are both strings, so swapping them still compiles.
        /// </summary>
        public bool ModifyPaymentByOrderNo(string orderNo, string payment, string payBank)
        {
            var orderService = new OrderService();
            return orderService.ModifyPaymentByOrderNo(orderNo, payment, payBank);
        }

        public bool ModifyOrderStatusAndDeliveryStatusByOrderNo(string orderNo, int orderStatus, int deliveryStatus)
        {
            var orderService = new OrderService();
            return orderService.ModifyOrderStatusAndDeliveryStatusByOrderNo(orderNo, orderStatus, deliveryStatus);
        }

        /// <summary>
        /// Lower-case modifyOrder takes the full Order object, unlike the number-keyed updates
        /// above.
        /// </summary>
        public bool modifyOrder(Order order)
        {
            var orderService = new OrderService();
            return orderService.modifyOrder(order);
        }
    }
}
