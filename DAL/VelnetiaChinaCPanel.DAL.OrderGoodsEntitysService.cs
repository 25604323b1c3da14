/*
 * Reads and adds the product lines of an order in tb_orderGoodsEntitys, and reads its points lines
 * in tb_pointsForOrder. Both are keyed by orderNo and joined through tb_goodsEntitys to tb_goods
 * for the article number and name. Reads return a DataTable from the first result set, and the
 * insert returns true on one or more rows. Any exception yields an empty column-less table or
 * false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Models;
using Microsoft.ApplicationBlocks.Data;

namespace DAL
{
    public class OrderGoodsEntitysService
    {
        /// <summary>
        /// 获取订单商品实体
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public DataTable GetOrderGoodsEntitysByOrderNo(string orderNo)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = string.Format("select row_number() over(order by c.id) as [no.],a.id as id,c.id as gId,goodsEntitys,goodsArtNo,goodsName,price,amount,(price*amount) as subtotal from tb_orderGoodsEntitys a left join tb_goodsEntitys b on a.goodsEntitys=b.id left join tb_goods c on b.goods=c.id where orderNo=@orderNo");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@orderNo",orderNo)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 获取订单赠送积分
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public DataTable GetPointsForOrderGoodsEntitysByOrderNo(string orderNo)
        {
            DataTable dt = new DataTable();
            try
            {
                // Same joins as the goods lines but read from tb_pointsForOrder. Returns integral
                // and amount per line, with no numbering or subtotal.
                string sql = string.Format("select a.id as id,c.id as gId,goodsEntitys,goodsArtNo,goodsName,integral,amount from tb_pointsForOrder a left join tb_goodsEntitys b on a.goodsEntitys=b.id left join tb_goods c on b.goods=c.id where orderNo=@orderNo");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@orderNo",orderNo)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 添加订单商品实体
        /// </summary>
        /// <param name="orderGoodsEntitys"></param>
        /// <returns></returns>
        public bool AddOrderGoodsEntitys(OrderGoodsEntitys orderGoodsEntitys)
        {
            bool result = false;
            try
            {
                // Writes one line per call, so adding the same goodsEntitys twice creates two
                // lines rather than raising amount.
                string sql = string.Format("insert into tb_orderGoodsEntitys(orderNo,goodsEntitys,price,amount) values(@orderNo,@goodsEntitys,@price,@amount)");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@orderNo",orderGoodsEntitys.OrderNo),
                    new SqlParameter("@goodsEntitys",orderGoodsEntitys.GoodsEntitys),
                    new SqlParameter("@price",orderGoodsEntitys.Price),
                    new SqlParameter("@amount",orderGoodsEntitys.Amount)
                };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }

    }
}
