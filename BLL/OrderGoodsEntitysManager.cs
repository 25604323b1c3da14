/*
 * Reads and inserts the goods entities of an order through OrderGoodsEntitysService, using a new
 * instance per call and returning its results untouched.
 */
using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 订单商品实体实例业务类
    /// </summary>
    public class OrderGoodsEntitysManager
    {
        /// <summary>
        /// 依据订单获取订单商品及规格实例数据
        /// </summary>
        /// <param name="orderNo">订单编号</param>
        /// <returns>订单商品及规格数据</returns>
        public DataTable GetOrderGoodsEntitysByOrderNo(string orderNo)
        {
            return new OrderGoodsEntitysService().GetOrderGoodsEntitysByOrderNo(orderNo);
        }

        /// <summary>
        /// 依据订单获取可获取赠送积分商品实例数据
        /// </summary>
        /// <param name="orderNo">订单编号</param>
        /// <returns>商品数据</returns>
        public DataTable GetPointsForOrderGoodsEntitysByOrderNo(string orderNo)
        {
            // This is a separate service query from GetOrderGoodsEntitysByOrderNo, keyed by the
            // same order number; the service chooses which rows it returns.
            return new OrderGoodsEntitysService().GetPointsForOrderGoodsEntitysByOrderNo(orderNo);
        }

        /// <summary>
        /// 添加订单商品实例
        /// </summary>
        /// <param name="orderGoodsEntitys">订单商品实例</param>
        /// <returns>bool值</returns>
        public bool AddOrderGoodsEntitys(OrderGoodsEntitys orderGoodsEntitys)
        {
            // Takes one instance per call and returns the service's bool.
            return new OrderGoodsEntitysService().AddOrderGoodsEntitys(orderGoodsEntitys);
        }
    }
}
