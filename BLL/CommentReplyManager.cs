/*
 * Passes comment-reply reads and inserts straight to CommentReplyService, creating a new service
 * object for each call and keeping no state between calls.
 */
using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 评论回复实例业务类
    /// </summary>
    public class CommentReplyManager
    {
        /// <summary>
        /// 依据评论获取回复实例
        /// </summary>
        /// <param name="goodsComments">评论编号</param>
        /// <returns>回复实例</returns>
        public DataTable GetCommentReplyByGoodsComments(int goodsComments, int isShow)
        {
            // The comment id and the isShow flag both go to the service unchanged; any filtering
            // by them happens there.
            return new CommentReplyService().GetCommentReplyByGoodsComments(goodsComments, isShow);
        }

        /// <summary>
        /// 添加回复实例
        /// </summary>
        /// <param name="commentReply">回复实例</param>
        /// <returns>bool值</returns>
        public bool AddCommentReply(CommentReply commentReply)
        {
            return new CommentReplyService().AddCommentReply(commentReply);
        }
    }
}
