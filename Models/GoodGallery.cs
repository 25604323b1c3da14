namespace Models
{
    /// <summary>
    /// 商品相册实体类
    /// </summary>
    public class GoodGallery
    {
        public int Id { get; set; }
        public int Goods { get; set; }
        public string ThumbImg { get; set; }
        public string SmallImg { get; set; }
        public string BigImg { get; set; }
        public string ImgAlt { get; set; }
    }
}
