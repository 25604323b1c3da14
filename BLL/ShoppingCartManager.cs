using Models;
using DAL;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 购物车业务类
    /// </summary>
    public class ShoppingCartManager
    {
        /// <summary>
        /// 依据购物车所属用户获取购物车数据
        /// </summary>
        /// <param name="user">购物车所属用户</param>
        /// <returns>购物车数据</returns>
        public DataTable GetShoppingCartByUser(string user)
        {
            // user is a string key here and is passed on unchanged.
            return new ShoppingCartService().GetShoppingCartByUser(user);
        }

        /// <summary>
        /// 依据购物车标识码修改用户
        /// </summary>
        /// <param name="mac">购物车标识码</param>
        /// <param name="user">用户</param>
        /// <returns>bool值</returns>
        public bool ModifyShoopingCartUser(string mac,string user)
        {
            // mac comes before user. Both are strings, so a swap compiles silently.
            return new ShoppingCartService().ModifyShoopingCartUser(mac, user);
        }


        /// <summary>
        /// 添加购物车
        /// </summary>
        /// <param name="ShoppingCart">购物车实例</param>
        /// <returns>SQL语句影响的行数</returns>
        public int AddShoppingCart(ShoppingCart ShoppingCart)
        {
            // Returns the service's int rather than a bool.
            return new ShoppingCartService().AddShoppingCart(ShoppingCart);
        }

        /// <summary>
        /// 更改购物车数量
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="amount">数量</param>
        /// <returns>SQL语句影响的行数</returns>
        public int ModifyShoppingCartAmount(int id, int amount)
        {
            // amount is passed on without a range check, so zero or negative values reach the
            // service.
            return new ShoppingCartService().ModifyShoppingCartAmount(id, amount);
        }

        /// <summary>
        /// 依据编号删除购物车
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteShoppingCartById(int id)
        {
            return new ShoppingCartService().DeleteShoppingCartById(id);
        }

        /// <summary>
        /// 依据购物车所属用户删除购物车数据
        /// </summary>
        /// <param name="user">购物车所属用户</param>
        /// <returns>bool值</returns>
        public bool DeleteShoppingCartByUser(string user)
        {
            // Deletes by the string user key rather than by cart row id.
            return new ShoppingCartService().DeleteShoppingCartByUser(user);
        }
    }
}
