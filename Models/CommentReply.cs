namespace Models
{
    /// <summary>
    /// 评论回复实体类
    /// </summary>
    public class CommentReply
    {
        public int GoodsComments { get; set; }
        public string ReplyUser { get; set; }
        public string Content { get; set; }
        public int IsShow { get; set; }
    }
}
