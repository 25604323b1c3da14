/*
 * Forwards group-buy cart reads, user reassignment, inserts, amount changes and deletes to
 * GroupBuyShoppingCartService. Each method creates its own service and returns its result as is,
 * so the manager shares no state between calls.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class GroupBuyShoppingCartManager
    {
        public DataTable GetGroupBuyShoppingCartByUser(string user)
        {
            var manager = new GroupBuyShoppingCartService();
            return manager.GetGroupBuyShoppingCartByUser(user);
        }

        public DataTable GetGroupBuyShoppingCartById(int id)
        {
            var manager = new GroupBuyShoppingCartService();
            return manager.GetGroupBuyShoppingCartById(id);
        }

        /// <summary>
        /// Takes mac first and user second, both strings, so swapping them still compiles and sends
        /// each value to the other parameter.
        /// </summary>
        public bool ModifyGroupBuyShoopingCartUser(string mac, string user)
        {
            var manager = new GroupBuyShoppingCartService();
            return manager.ModifyGroupBuyShoopingCartUser(mac, user);
        }

        /// <summary>
        /// 添加商品到购物车
        /// </summary>
        public int AddGroupBuyShoppingCart(GroupBuyShoppingCart groupBuyShoppingCart)
        {
            // Returns the service's int rather than a bool, so callers must take its meaning from
            // GroupBuyShoppingCartService.
            var manager = new GroupBuyShoppingCartService();
            return manager.AddGroupBuyShoppingCart(groupBuyShoppingCart);
        }

        /// <summary>
        /// 修改购物车中商品数量
        /// </summary>
        public int ModifyGroupBuyShoppingCartAmount(int id, int amount)
        {
            // Also returns int; id and amount go through with no check for a zero or negative
            // amount at this layer.
            var manager = new GroupBuyShoppingCartService();
            return manager.ModifyGroupBuyShoppingCartAmount(id, amount);
        }

        /// <summary>
        /// 根据编号删除购物车中的商品
        /// </summary>
        public bool DeleteGroupBuyShoppingCartById(int id)
        {
            var manager = new GroupBuyShoppingCartService();
            return manager.DeleteGroupBuyShoppingCartById(id);
        }

        /// <summary>
        /// 清空会员的购物车
        /// </summary>
        public bool DeleteGroupBuyShoppingCartByUser(string user)
        {
            var manager = new GroupBuyShoppingCartService();
            return manager.DeleteGroupBuyShoppingCartByUser(user);
        }
    }
}
