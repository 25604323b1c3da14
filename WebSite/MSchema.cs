using System;
using Gift.Model.ENUM;

namespace WebSite
{
    /// <summary>
    /// 页面所用的权限编号
    /// </summary>
    public class MSchema
    {
        /// <summary>
        /// 会员留言管理
        /// </summary>
        public const int Admin_member = (int)ERule.User_Look_MendWord;
    }
}
