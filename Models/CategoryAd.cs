namespace Models
{
    /// <summary>
    /// 分类广告实体类
    /// </summary>
    public class CategoryAd
    {
        public int Id { get; set; }
        public string Category { get; set; }
        public string SlidesLeft { get; set; }
        public string SlidesLeftAlt { get; set; }
        public string SlidesLeftUrl { get; set; }
        public string SlidesOne { get; set; }
        public string SlidesOneAlt { get; set; }
        public string SlidesOneUrl { get; set; }
        public string SlidesTwo { get; set; }
        public string SlidesTwoAlt { get; set; }
        public string SlidesTwoUrl { get; set; }
        public string CategoryOne { get; set; }
        public string CategoryOneAlt { get; set; }
        public string CategoryOneUrl { get; set; }
        public string CategoryTwo { get; set; }
        public string CategoryTwoAlt { get; set; }
        public string CategoryTwoUrl { get; set; }
        public string CategoryThree { get; set; }
        public string CategoryThreeAlt { get; set; }
        public string CategoryThreeUrl { get; set; }
        public string CategoryFour { get; set; }
        public string CategoryFourAlt { get; set; }
        public string CategoryFourUrl { get; set; }
        public string Middle { get; set; }
        public string MiddleAlt { get; set; }
        public string MiddleUrl { get; set; }
    }
}
