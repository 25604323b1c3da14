/*
 * Reads, adds and deletes product comments in SQL Server through SqlHelper, using the shared
 * connection string SqlConnectionString.conn for every call. The read joins tb_goodsComment to
 * tb_user and orders by comment time, newest first. The add goes through the stored procedure
 * pro_goodsCommentAdd, while the read and the delete run parameterized SQL text. Every method
 * swallows exceptions, so a failure shows up only as an empty table or a false result.
 */
using System;
using System.Linq;
using System.Text;using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;
namespace DAL
{
    /// <summary>
    /// 评论前台业务层
    /// </summary>
    public class GoodsCommentService
    {
        /// <summary>
        /// 根据商品Id和前N个获取评论信息
        /// </summary>
        /// <param name="goods">商品Id</param>
        /// <param name="top">前N个</param>
        /// <returns>DataTable TarbleName表</returns>
        public DataTable GetGoodsCommentByGoodsAndTop(int goods, int top)
        {
            DataTable dt = new DataTable();
            try
            {
                string strSql = "";
                // A top of zero means no limit and picks the query without TOP. For example, top=5
                // returns the five newest comments and top=0 returns all of them.
                if (top != 0)
                    strSql = string.Format(@"select top(@top) a.id,userName,[content],commentTime,commentIP from tb_goodsComment a left join tb_user b on a.[user]=b.id where goods=@goods order by commentTime desc");
                else
                    strSql = string.Format(@"select a.id,userName,[content],commentTime,commentIP from tb_goodsComment a left join tb_user b on a.[user]=b.id where goods=@goods order by commentTime desc");
                // @top is supplied even when the chosen query has no TOP clause.
                SqlParameter[] strParam ={ 
                                     new SqlParameter("@goods",goods),
                                     new SqlParameter("@top",top), 
                                    };
                // The left join keeps comments whose user row is missing, with a null userName.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            // After any exception the empty table created above is returned, so callers cannot
            // tell an error from a product with no comments.
            return dt;
        }
        #region 前台过程
        /// <summary>
        /// 添加商品评论
        /// </summary>
        /// <param name="goodsComment">评论实体</param>
        public bool AddGoodsComment(GoodsComment goodsComment)
        {
            bool flag = false;
            try
            {
                SqlParameter[] strParam ={
                                    new SqlParameter("@user",goodsComment.User),
                                    new SqlParameter("@goods",goodsComment.Goods),
                                    new SqlParameter("@contact",goodsComment.Contact),
                                    new SqlParameter("@content",goodsComment.Content),
                                    new SqlParameter("@commentIP",goodsComment.CommentIP),
                                   };
                // Success requires a row count above zero from the procedure; a count of zero or
                // less, or an exception, leaves the result false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_goodsCommentAdd", strParam)) > 0)
                    flag = true;
            }
            catch
            {
            }
            return flag;
        }
        /// <summary>
        /// 删除商品评论
        /// </summary>
        /// <param name="id">商品评论Id</param>
        public bool DeleteGoodsComment(int id)
        {
            bool flag = false;
            try
            {
                string strSql = string.Format(@"delete from tb_goodsComment where id=@id");
                SqlParameter[] strParam ={
                                     new SqlParameter("@id",id)
                                    };
                // An id that matches no row deletes nothing and returns false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, strParam)) > 0)
                    flag = true;
            }
            catch
            {
            }
            return flag;
        }
        #endregion
    }
}
