/*
 * Handles the regular shopping cart in tb_shoppingCart, where lines are keyed by a [user] value
 * that is either a mac or user information. Adding a line and changing a quantity go through
 * stored procedures whose @result output is returned unchanged. Moving the lines under a mac to a
 * user sets userType to 1. Reading a cart joins each line to its goods entity and then to its
 * goods, so every line carries pricing, freight and promotion flags. All exceptions are caught and
 * turned into an empty table, 0 or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using Models;


namespace DAL
{
    /// <summary>
    /// 描述：购物车服务类
    /// time:2011-10-06
    /// </summary>
    public class ShoppingCartService
    {
        /// <summary>
        /// 描述：根据用户获得购物车记录
        /// </summary>
        /// <param name="user">mac或者用户信息</param>
        /// <returns></returns>
        public DataTable GetShoppingCartByUser(string user)
        {
            DataTable dt = new DataTable();
            try
            {
                // Two left joins link each cart line to tb_goodsEntitys by goodsEntitys, then link
                // the entity to tb_goods by goods. The result carries the cart id as sid, the
                // goods id as gId and the entity id as geid. A missing entity or goods row leaves
                // its columns null instead of dropping the line. total is salePrice times amount,
                // for example 12.50 × 4 = 50.00.
                string sql = string.Format(@"select a.id as sid,c.id as gId,b.id as geid,amount,
            goodsName,goodsArtno,salePrice,(salePrice*amount) as total,giveIntegral,isFromFreight,freightTemplate,isOrderFromFreight,
            isDiscount,isTotalReduce,isGifts,isSendIntegral
            from tb_shoppingCart a left join tb_goodsEntitys b on a.goodsEntitys=b.id left join tb_goods c on b.goods=c.id
            where [user]=@user order by a.id desc");
                SqlParameter[] parameters = { new SqlParameter("@user", user) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch { }
            return dt;
        }
        /// <summary>
        /// 描述：修改购物车用户
        /// </summary>
        /// <param name="mac">mac</param>
        /// <param name="user">用户</param>
        /// <returns></returns>
        public bool ModifyShoopingCartUser(string mac,string user)
        {
            bool result = false;
            try
            {
                // Reassigns all lines under the mac value to the user with userType 1. Returns
                // false when that mac had no lines or when an exception occurs.
                string sql = string.Format(@"update tb_shoppingCart set [user]=@user,userType=1 where [user]=@mac");
                SqlParameter[] parameters = { new SqlParameter("@mac", mac),
                                            new SqlParameter("@user", user)
                                            };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql,parameters)) > 0) result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 描述：添加购物车
        /// </summary>
        /// <param name="ShoppingCart">实体类</param>
        /// <returns></returns>
        public int AddShoppingCart(ShoppingCart ShoppingCart)
        {
            int result = 0;
            try
            {
                SqlParameter[] param = { new SqlParameter("@user", ShoppingCart.User),
                                       new SqlParameter("@userType", ShoppingCart.UserType),
                                       new SqlParameter("@goodsEntitys",ShoppingCart.GoodsEntitys),
                                       new SqlParameter("@amount",ShoppingCart.Amount),
                                       new SqlParameter("@result",SqlDbType.Int)};
                // @result sits at index 4, and the read-back below depends on that position.
                param[4].Direction = ParameterDirection.Output;

                // Both branches return the @result of pro_addShoppingCart, whatever the
                // affected-row count is. A DBNull output makes Convert.ToInt32 throw, and the
                // catch turns that into 0.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_addShoppingCart", param)) > 0) result = Convert.ToInt32(param[4].Value);
                else result = Convert.ToInt32(param[4].Value);

            }
            catch { }
            return result;
        }

        /// <summary>
        /// 描述：修改购物车商品数量
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="amount">数量</param>
        /// <returns></returns>
        public int ModifyShoppingCartAmount(int id, int amount)
        {
            int result = 0;
            try
            {
                SqlParameter[] param = { new SqlParameter("@id", id),
                                       new SqlParameter("@amount",amount),
                                       new SqlParameter("@result",SqlDbType.Int)};
                param[2].Direction = ParameterDirection.Output;

                // The quantity change returns the @result of pro_modifyShoppingCart from index 2
                // in either branch.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_modifyShoppingCart", param)) > 0) result = Convert.ToInt32(param[2].Value);
                else result = Convert.ToInt32(param[2].Value);
            }
            catch { }
            return result;
        }
        /// <summary>
        /// 描述：根据id删除购物车
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public bool DeleteShoppingCartById(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format(@"delete from tb_shoppingCart where id=@id");
                SqlParameter[] parameters = { new SqlParameter("@id", id) };
                // Removes a single line by its cart id. An unknown id gives false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0) result = true;
            }
            catch { }
            return result;
        }    
        /// <summary>
        /// 描述：根据user删除购物车
        /// </summary>
        /// <param name="user">mac或者用户信息</param>
        /// <returns></returns>
        public bool DeleteShoppingCartByUser(string user)
        {
            bool result = false;
            try
            {
                string sql = string.Format(@"delete from tb_shoppingCart where [user]=@user");
                SqlParameter[] parameters = { new SqlParameter("@user", user) };
                // Deletes the whole cart for one [user] value. An empty cart gives false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0) result = true;
            }
            catch { }
            return result;
        }        
    }
}
