using System;
using System.Collections.Generic;
using System.Web;
using Gift.Model;

namespace WebSite
{
    /// <summary>
    /// 前台页面的基类：当前登录的礼品卡和会员
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        /// <summary>
        /// 已登录的礼品卡（Session），null 为没有
        /// </summary>
        public List<UserCard> UserCardCodeList
        {
            get { return Session["UserCardCodeList"] as List<UserCard>; }
            set { Session["UserCardCodeList"] = value; }
        }

        /// <summary>
        /// 已登录会员的编号（Session["memberid"]），null 为没有
        /// </summary>
        public string UserMemberId
        {
            get { return Session["memberid"] == null ? null : Session["memberid"].ToString(); }
            set { Session["memberid"] = value; }
        }

        /// <summary>
        /// 访问者的 IP
        /// </summary>
        public string ClientIP
        {
            get { return Request.UserHostAddress; }
        }
    }
}
