/*
 * Forwards goods-comment listing, inserts and deletes to GoodsCommentService, creating a new
 * service per call and returning its result unchanged.
 */
using Models;
using DAL;
using System.Data;

namespace BLL
{
    public class GoodsCommentManager
    {
        /// <summary>
        /// Both goods and top are forwarded in that order with no range check, so zero or negative
        /// values reach the service as given.
        /// </summary>
        public DataTable GetGoodsCommentByGoodsAndTop(int goods, int top)
        {
            GoodsCommentService goodsCommentService = new GoodsCommentService();
            return goodsCommentService.GetGoodsCommentByGoodsAndTop(goods, top);
        }

        /// <summary>
        /// 添加商品评论
        /// </summary>
        public bool AddGoodsComment(GoodsComment goodsComment)
        {
            GoodsCommentService goodsCommentService = new GoodsCommentService();
            return goodsCommentService.AddGoodsComment(goodsComment);
        }

        /// <summary>
        /// 删除评论
        /// </summary>
        public bool DeleteGoodsComment(int id)
        {
            GoodsCommentService goodsCommentService = new GoodsCommentService();
            return goodsCommentService.DeleteGoodsComment(id);
        }
    }
}
