namespace Models
{
    /// <summary>
    /// 商品评论实体类
    /// </summary>
    public class GoodsComment
    {
        public int User { get; set; }
        public int Goods { get; set; }
        public string Content { get; set; }
        public string Contact { get; set; }
        public string CommentIP { get; set; }
    }
}
