/*
 * Stores and reads the line items of group-buy orders in tb_groupBuyOrderDetail, keyed by order
 * number, and joins tb_groupBuy to get the item name. Exceptions are caught and give an empty
 * table or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using Models;


namespace DAL
{
    /// <summary>
    /// 描述：团购订单详细服务类
    /// time:2011-10-07
    /// </summary>
    public class GroupBuyOrderDetailService
    {
        /// <summary>
        /// 描述：根据订单号获得订单详细
        /// </summary>
        /// <param name="orderNo">订单号</param>
        /// <returns></returns>
        public DataTable GetGroupBuyOrderDetailByOrderNo(string orderNo)
        {
            DataTable dt = new DataTable();
            try
            {
                // The left join keeps detail rows whose group buy no longer exists, with null gid
                // and groupBuyName. subtotal is computed in SQL as price times amount, for example
                // 25.00 × 2 = 50.00.
                string sql = string.Format(@"select a.id,orderNo,b.id as gid,groupBuyName,price,amount,(price*amount) as subtotal
                                            from tb_groupBuyOrderDetail a left join tb_groupBuy b on a.groupBuy=b.id where orderNo=@orderNo");
                SqlParameter[] parameters = { new SqlParameter("@orderNo", orderNo) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch { }
            return dt;
        }
        /// <summary>
        /// 描述：添加团购订单详细
        /// </summary>
        /// <param name="groupBuyOrderDetail">实体类</param>
        /// <returns></returns>
        public bool AddGroupBuyOrderDetail(GroupBuyOrderDetail groupBuyOrderDetail)
        {
            bool result = false;
            try
            {
                // Each call inserts one line. Nothing here checks for an existing line, so adding
                // the same group buy twice to an order creates two rows.
                string sql = string.Format(@"insert into tb_groupBuyOrderDetail(orderNo,groupBuy,price,amount) values(@orderNo,@groupBuy,@price,@amount)");
                SqlParameter[] parameters = { new SqlParameter("@orderNo",groupBuyOrderDetail.OrderNo),new SqlParameter("@groupBuy",groupBuyOrderDetail.GroupBuy),
                                        new SqlParameter("@price",groupBuyOrderDetail.Price),new SqlParameter("@amount",groupBuyOrderDetail.Amount)};
                // ExecuteNonQuery already returns an int, so Convert.ToInt32 leaves the count
                // unchanged. One inserted row gives true.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0) result = true;
            }
            catch { }
            return result;
        }
    }
        
}
