namespace Models
{
    /// <summary>
    /// 留言回复实体类
    /// </summary>
    public class MessageReply
    {
        public int OnlineMessage { get; set; }
        public string ReplyTitle { get; set; }
        public string ReplyContent { get; set; }
    }
}
