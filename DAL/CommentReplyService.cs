/*
 * Reads and inserts the replies attached to a goods comment in tb_commentReply. Reads run a
 * parameterized SELECT and return the first table of the dataset. Inserts go through the stored
 * procedure pro_commentReplyAdd. Each call opens its own connection through SqlHelper, and any
 * exception is absorbed, so callers see an empty table or false instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    /// <summary>
    /// 评论回复数据服务类
    /// </summary>
    public class CommentReplyService
    {
        /// <summary>
        /// 按商品评论编号、是否显示获取商品评论回复集合
        /// </summary>
        /// <param name="goodsComments">商品评论编号</param>
        /// <param name="isShow">是否显示</param>
        /// <returns></returns>
        public DataTable GetCommentReplyByGoodsComments(int goodsComments,int isShow)
        {
            // Created before the try so the method returns an empty table with no columns when the
            // query throws.
            DataTable dataTable = new DataTable();
            try
            {
                // There is no ORDER BY, so replies come back in whatever order the server picks;
                // sort on replyTime where order matters.
                string sql = string.Format("select id,replyUser,[content],replyTime from tb_commentReply where goodsComments=@goodsComments and isShow=@isShow");

                SqlParameter[] parms =
                {
                    new SqlParameter("@goodsComments",goodsComments),
                    new SqlParameter("@isShow",isShow)
                };

                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parms).Tables[0];
            }
            catch { }
            return dataTable;
        }
        /// <summary>
        /// 新增评论回复
        /// </summary>
        /// <param name="commentReply">评论回复实体类</param>
        /// <returns></returns>
        public bool AddCommentReply(CommentReply commentReply)
        {
            bool ret = false;
            try
            {
                SqlParameter[] parms =
                {
                    new SqlParameter("@goodsComments",commentReply.GoodsComments),
                    new SqlParameter("@replyUser",commentReply.ReplyUser),
                    new SqlParameter("@content",commentReply.Content),
                    new SqlParameter("@isShow",commentReply.IsShow)
                };

                // Returns true only when the procedure reports at least one affected row.
                // replyTime is not sent from here.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_commentReplyAdd", parms)) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
    }
}
