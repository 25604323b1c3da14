namespace Models
{
    /// <summary>
    /// 收藏夹实体类
    /// </summary>
    public class Favorites
    {
        public int User { get; set; }
        public int Goods { get; set; }
    }
}
