/*
 * Maps tb_exchangeGoods rows, each linking a goodsPromotion value to a goodsEntitys value: one
 * query lists the links for a promotion, and insert and delete work on a single pair. Every method
 * runs one parameterized statement through SqlHelper on SqlConnectionString.conn and swallows any
 * exception. Callers therefore get an empty table or false both when nothing matched and when the
 * call failed.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    public class ExchangeGoodsService
    {
        /// <summary>
        /// 根据兑换商品编号查询商品单品
        /// </summary>
        /// <param name="goodsPromotion"></param>
        /// <returns></returns>
        public DataTable GetExchangeGoodsByGoodsPromotion(int goodsPromotion)
        {

            // Created before the try so that a failed query still returns a non-null, empty table
            // with no columns.
            DataTable dt = new DataTable();
            try
            {
                string strSql = string.Format("select id,goodsEntitys from tb_exchangeGoods where goodsPromotion=@goodsPromotion"); 
                SqlParameter[] parameters = {
									  new SqlParameter("@goodsPromotion",goodsPromotion)
					           };

                // ExecuteDataset wraps the result in a DataSet, and Tables[0] holds the rows of
                // the single select, one per link, with the link id and its goodsEntitys value.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, parameters).Tables[0];
            }
            catch{}
            return dt;
        }

        /// <summary>
        /// 新增兑换商品
        /// </summary>
        /// <param name="exchangeGoods"></param>
        /// <returns></returns>
        public bool AddExchangeGoods(ExchangeGoods exchangeGoods)
        {
            bool flag = false;
            try
            {
                string strSql = string.Format("insert into tb_exchangeGoods(goodsPromotion,goodsEntitys) values(@goodsPromotion,@goodsEntitys)");
                SqlParameter[] parameters = {
					  new SqlParameter("@goodsPromotion",exchangeGoods.GoodsPromotion),
					   new SqlParameter("@goodsEntitys",exchangeGoods.GoodsEntitys)

					           };

                // True only when the statement reports at least one inserted row.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, parameters)) > 0) flag = true;
            }
            catch { }
            return flag;
        }

        /// <summary>
        /// 删除兑换商品
        /// </summary>
        /// <param name="exchangeGoods"></param>
        /// <returns></returns>
        public bool DeleteExchangeGoods(ExchangeGoods exchangeGoods)
        {
            bool flag = false;
            try
            {
                // Both columns must match, so the call removes every row holding that pair. If
                // duplicates exist they all go in one call, and the result is still just true.
                string strSql = string.Format("delete from tb_exchangeGoods where goodsPromotion=@goodsPromotion and goodsEntitys=@goodsEntitys");
                SqlParameter[] parameters = {
					  new SqlParameter("@goodsPromotion",exchangeGoods.GoodsPromotion),
					   new SqlParameter("@goodsEntitys",exchangeGoods.GoodsEntitys)

					           };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, parameters)) > 0) flag = true;
            }
            catch { }
            return flag;
        }
    }
}
