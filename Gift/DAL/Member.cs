namespace Gift.DAL
{
    /// <summary>
    /// 会员（表 DB_Member）
    /// </summary>
    public class Member
    {
    }
}
