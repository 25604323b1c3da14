/*
 * Reads and writes goods scores in tb_commodityScore through SqlHelper, using the shared
 * connection string SqlConnectionString.conn. One method returns how many scores a goods item has
 * and their average. The other inserts a single score row. Both methods catch any exception and
 * return their starting value (an empty table or false) instead of throwing.
 */
using System;
using System.Linq;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;
using Models;

namespace DAL
{
    public class CommodityScoreService
    {
        ///<summary>
        /// 通过商品编号得到商品评论的结果
        ///</summary>
        public DataTable GetCommodityScoreByGoods(int goods)
        {
            DataTable dt = new DataTable();
            try
            {
                // Returns one row with two columns: scoresNumber is the count of rows for the
                // goods, and scores is their sum divided by that count, converted to
                // decimal(10,1). For example, scores 4, 5 and 5 give a count of 3 and 14.0/3,
                // which is stored as 4.7.
                string strSql = string.Format("select (select count(*) from tb_commodityScore where goods=@goods) as scoresNumber,Convert(decimal(10,1),(Convert(decimal(10,1),(select sum(scores) from tb_commodityScore where goods=@goods)))/(select count(*) from tb_commodityScore where goods=@goods)) as scores");
                SqlParameter[] param = { new SqlParameter("@goods", goods) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, param).Tables[0];
            }
            catch { }

            // If the query throws, dt is still the table created above, with no columns and no
            // rows.
            return dt;
        }
        ///<summary>
        /// 添加商品评论
        ///</summary>
        public bool AddCommodityScore(CommodityScore commodityScore)
        {
            bool result = false;
            try
            {
                // user is wrapped in brackets because USER is a reserved word in T-SQL.
                string strSql = string.Format("insert into tb_commodityScore([user],goods,scores) values(@user,@goods,@scores)");
                SqlParameter[] param = { 
                                       new SqlParameter("@user",commodityScore.User),
                                       new SqlParameter("@goods",commodityScore.Goods),
                                       new SqlParameter("@scores",commodityScore.Scores)
                                   };
                // ExecuteNonQuery returns the number of rows affected, so one inserted row makes
                // the result true.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
    }
}
