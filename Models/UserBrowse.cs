namespace Models
{
    /// <summary>
    /// 会员浏览记录实体类
    /// </summary>
    public class UserBrowse
    {
        public int User { get; set; }
        public int Goods { get; set; }
    }
}
