namespace Models
{
    /// <summary>
    /// 会员等级实体类
    /// </summary>
    public class UserRank
    {
        public int Id { get; set; }
        public string RankName { get; set; }
        public int Points { get; set; }
        public decimal Discount { get; set; }
        public int IsDefault { get; set; }
        public string LanguageVersion { get; set; }
    }
}
