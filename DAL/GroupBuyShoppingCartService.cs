/*
 * Keeps the group-buy cart in tb_groupBuyShoppingCart, where the [user] column holds either a mac
 * value or user information. userType is set to 1 when the lines under a mac are handed over to a
 * user. Reads join tb_groupBuy for the name, current price and freight settings, and compute each
 * line total in SQL. Adding a line and changing a quantity go through stored procedures, and their
 * integer @result output is returned unchanged. The other writes are text commands that report
 * whether rows changed, and every method turns an exception into an empty table, 0 or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using Models;


namespace DAL
{
    /// <summary>
    /// 描述：团购购物车服务类
    /// time:2011-10-06
    /// </summary>
    public class GroupBuyShoppingCartService
    {
        /// <summary>
        /// 描述：根据用户获得团购购物车
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public DataTable GetGroupBuyShoppingCartByUser(string user)
        {
            DataTable dt = new DataTable();
            try
            {
                // [user] is bracketed because USER is a reserved word in T-SQL. Lines come newest
                // first by cart id, and the left join keeps lines whose group buy is gone, with
                // null name, price and total. For example, presentPrice 19.90 and amount 3 give a
                // total of 59.70.
                string sql = string.Format(@"select a.id as sId,b.id as gId,amount,groupBuyName,presentPrice,(presentPrice*amount) as total,isFromFreight,freightTemplate
                                from tb_groupBuyShoppingCart a left join tb_groupBuy b on a.groupBuy=b.id
                                where [user]=@user order by a.id desc");
                SqlParameter[] parameters = { new SqlParameter("@user", user) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 描述：根据id获得团购购物车
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public DataTable GetGroupBuyShoppingCartById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Uses the same columns and join as the per-user query but filters on the cart row
                // id. An unknown id returns an empty table.
                string sql = string.Format(@"select a.id as sId,b.id as gId,amount,groupBuyName,presentPrice,(presentPrice*amount) as total,
                                            isFromFreight,freightTemplate
                                            from tb_groupBuyShoppingCart a left join tb_groupBuy b on a.groupBuy=b.id
                                            where a.id=@id order by a.id desc");
                SqlParameter[] parameters = { new SqlParameter("@id", id) };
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
        public bool ModifyGroupBuyShoopingCartUser(string mac, string user)
        {
            bool result = false;
            try
            {
                // Moves every line stored under the mac value to the given user and marks each one
                // userType 1. If that mac has no lines, no rows change and the method returns
                // false, the same result as an exception.
                string sql = string.Format(@"update tb_groupBuyShoppingCart set [user]=@user,userType=1 where [user]=@mac");
                SqlParameter[] parameters = { new SqlParameter("@mac", mac),
                                            new SqlParameter("@user", user)
                                            };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0) result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 描述：添加团购购物车
        /// </summary>
        /// <param name="groupBuyShoppingCart">实体类</param>
        /// <returns></returns>
        public int AddGroupBuyShoppingCart(GroupBuyShoppingCart groupBuyShoppingCart)
        {
            int result = 0;
            try
            {
                // The position of @result matters because it is read back below as param[4].
                // Inserting or reordering parameters means that index must change too.
                SqlParameter[] param = { new SqlParameter("@user", groupBuyShoppingCart.User),
                                       new SqlParameter("@userType", groupBuyShoppingCart.UserType),
                                       new SqlParameter("@groupBuy",groupBuyShoppingCart.GroupBuy),
                                       new SqlParameter("@amount",groupBuyShoppingCart.Amount),
                                       new SqlParameter("@result",SqlDbType.Int)};
                param[4].Direction = ParameterDirection.Output;

                // Both branches read the output parameter, so the procedure's @result is returned
                // whatever the affected-row count is. If @result comes back as DBNull,
                // Convert.ToInt32 throws and the catch leaves result at 0.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_addGroupBuyShoppingCart", param)) > 0) result = Convert.ToInt32(param[4].Value);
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
       
        public int ModifyGroupBuyShoppingCartAmount(int id, int amount)
        {
            int result = 0;
            try
            {
                SqlParameter[] param = { new SqlParameter("@id", id),
                                       new SqlParameter("@amount",amount),
                                       new SqlParameter("@result",SqlDbType.Int)};
                // @result is the third entry, which is why it is param[2] here and below.
                param[2].Direction = ParameterDirection.Output;

                // As in the add method, the value returned is the @result of
                // pro_modifyGroupBuyShoppingCart, regardless of how many rows the procedure
                // reports changing.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_modifyGroupBuyShoppingCart", param)) > 0) result = Convert.ToInt32(param[2].Value);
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
        public bool DeleteGroupBuyShoppingCartById(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format(@"delete from tb_groupBuyShoppingCart where id=@id");
                SqlParameter[] parameters = { new SqlParameter("@id", id) };
                // True when the cart line existed and was removed. An unknown id gives false.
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
        public bool DeleteGroupBuyShoppingCartByUser(string user)
        {
            bool result = false;
            try
            {
                // Clears every line held under one [user] value, whether that value is a mac or
                // user information. An already empty cart returns false.
                string sql = string.Format(@"delete from tb_groupBuyShoppingCart where [user]=@user");
                SqlParameter[] parameters = { new SqlParameter("@user", user) };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0) result = true;
            }
            catch { }
            return result;
        }        
    }
}
