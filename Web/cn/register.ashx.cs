/*
 * Registers a member from an asynchronous form post and answers with a short code or an HTML
 * greeting. The posted code is compared with the rCheckCode session value (0 on mismatch), and the
 * name is checked with DetectionUser (1 when taken). A User is then built and saved with
 * UserRegister (2 when it returns 0). After a successful save, the handler may send notice mails
 * according to the remind settings XML, stores the user in session, moves guest carts found by
 * cookie to the new id, and writes the greeting with the in-box count.
 */
using System;
using System.Web;
using System.Web.Services;
using BLL;
using Models;
using Web.Old_App_Code;
using System.Web.UI;
using System.Data;
using System.Xml;

namespace Web.cn
{
    /// <summary>
    /// 会员注册异步处理
    /// </summary>
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [WebService(Namespace = "http://tempuri.org/")]
    public class register : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        protected User user = new User();
        protected UserManager um = new UserManager();
        protected ShoppingCartManager scm = new ShoppingCartManager();
        protected GroupBuyShoppingCartManager gbscm = new GroupBuyShoppingCartManager();
        protected InBoxManager ibm = new InBoxManager();
        /// <summary>
        /// This site-root path is resolved with MapPath. Its set element holds the remind_email
        /// attribute, and the first child of set holds the mail_remind, notice_member and
        /// notice_admin switches.
        /// </summary>
        protected string remindSetXmlPath = "/xml/remind_set.xml";//提醒设置
        /// <summary>
        /// 响应请求，处理相应逻辑
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            // The comparison ignores case, so a code typed in either case matches.
            if (string.Compare(context.Request.Form["code"], context.Session["rCheckCode"].ToString(), true) != 0)
            {
                context.Response.Write("0");  //验证码不正确
            }
            else  //验证码正确
            {
                // DetectionUser returns true when the name is free, so false means the name is
                // taken.
                if (!um.DetectionUser(context.Request.Form["userName"]))
                {
                    context.Response.Write("1");  //用户名已存在
                }
                else
                {
                    user.UserName = context.Request.Form["userName"];
                    // Only the MD5 result of the trimmed password is stored. The plain trimmed
                    // value is used again only for the mail body below.
                    user.UserPwd = new DataEncryption().MD5Encrypt(context.Request.Form["userPwd"].Trim());
                    user.Email = context.Request.Form["email"];
                    DataTable dtDefaultUserRank = new UserRankManager().GetDefaultUserRank();
                    // With no default rank row, RankId and RankName keep the User object's own
                    // defaults.
                    if (dtDefaultUserRank.Rows.Count > 0) //绑定默认会员等级
                    {
                        user.RankId = Convert.ToInt32(dtDefaultUserRank.Rows[0]["id"]);
                        user.RankName = dtDefaultUserRank.Rows[0]["rankName"].ToString();
                    }
                    user.RegisterIP = new ClinetMAC().GetIPAddress();
                    user.LanguageVersion = "zh-CN"; //设置网站中文版标识
                    user.Money = 0;
                    user.PayPoints = 0;
                    // The value UserRegister returns becomes the new id, and 0 is treated as
                    // failure.
                    user.Id = um.UserRegister(user);
                    if (user.Id != 0)
                    {
                        XmlDocument xmldoc = new XmlDocument();
                        xmldoc.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                        XmlElement xe = xmldoc.SelectSingleNode("set") as XmlElement;  //提醒设置根节点
                        XmlElement childXe = xmldoc.SelectSingleNode("set").ChildNodes[0] as XmlElement;//提醒开关设置              
                        // Each switch matches only the exact string true. Mail goes out only when
                        // mail_remind is on, and then separately to the member and to the admin as
                        // each switch allows.
                        if (childXe.GetAttribute("mail_remind") == "true")//开启邮件提醒
                        {

                            SendMailMessage sm = new SendMailMessage();
                            string content = System.IO.File.ReadAllText(context.Server.MapPath("/cn/txt_template/member_register.txt"));//获取邮件模板内容
                            sm.subject = "会员注册";
                            // The template's [userName] and [password] placeholders are filled
                            // with the name and the trimmed plain password.
                            sm.body = content.Replace("[userName]", user.UserName).Replace("[password]", context.Request.Form["userPwd"].Trim()).Replace("email", user.Email);
                            sm.html = true;
                            DataTable dt = new MailManager().GetAllEnabledMail();
                            Random ran = new Random();
                            // One enabled mail account is picked at random per registration, and
                            // both notices use it. For example, with three rows Next(3) yields
                            // index 0, 1 or 2.
                            DataRow r2 = dt.Rows[ran.Next(dt.Rows.Count)];
                            sm.from = r2["fromAddress"].ToString();
                            sm.fromName = r2["fromName"].ToString();
                            sm.mailDomain = r2["mailDomain"].ToString();
                            sm.mailDomainPort = Convert.ToInt32(r2["mailDomainPort"]);
                            sm.mailServerUserName = r2["mailServerUserName"].ToString();
                            sm.mailServerPassWord = r2["mailServerPassWord"].ToString();

                            if (childXe.GetAttribute("notice_member") == "true") //开启通知客户
                            {
                                sm.mailTo = user.Email;
                                sm.RuleSend();
                            }
                            if (childXe.GetAttribute("notice_admin") == "true") //开启通知管理员
                            {
                                // The same SendMailMessage object is reused, and only mailTo
                                // changes between the two sends.
                                sm.mailTo = xe.GetAttribute("remind_email");
                                sm.RuleSend();
                            }

                        }
                        // This is the same user session entry that the comment and order handlers
                        // test as the login mark.
                        context.Session["user"] = user; //保存登录标识
                        // A guest cart stored under the shopping_cart_mac cookie value is
                        // reassigned to the new member's id. The group-buy cart is handled the
                        // same way with its own cookie and manager.
                        if (HttpContext.Current.Request.Cookies["shopping_cart_mac"] != null)//合并购物车
                        {
                            string shopping_cart_mac = HttpContext.Current.Request.Cookies["shopping_cart_mac"].Value;
                            string userId = user.Id.ToString();
                            scm.ModifyShoopingCartUser(shopping_cart_mac, userId);//将游客购物车表中的userId设置为会员userId
                        }
                        if (HttpContext.Current.Request.Cookies["group_buy_shopping_cart_mac"] != null)//合并购物车
                        {
                            string group_buy_shopping_cart_mac = HttpContext.Current.Request.Cookies["group_buy_shopping_cart_mac"].Value;
                            string userId = user.Id.ToString();
                            gbscm.ModifyGroupBuyShoopingCartUser(group_buy_shopping_cart_mac, userId);//将游客团购购物车表中的userId设置为会员userId
                        }
                        int inBoxNo = ibm.GetInBoxNoIsReadByAddressee((context.Session["user"] as User).UserName);  //统计会员收件箱中是否已读的邮件数量
                        // The user name is HTML-encoded before it goes into the markup. A
                        // successful registration answers with this greeting instead of a code.
                        context.Response.Write("您好，<span class=\"red\">" + HttpUtility.HtmlEncode((context.Session["user"] as User).UserName) + "</span>，欢迎光临 <strong>NORTHWIND商城</strong>！&nbsp;<a href=\"/cn/member_center/my_order.html\">[&nbsp;会员中心&nbsp;]</a>&nbsp;<a class=\"mail\" href=\"/cn/member_center/in_box.html\">(<strong>" + inBoxNo + "</strong>)</a>&nbsp;<a href=\"/cn/user_exit.ashx\">[&nbsp;退出&nbsp;]</a>"); //注册成功

                    }
                    else
                    {
                        context.Response.Write("2");  //注册失败
                    }
                    
                }
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
