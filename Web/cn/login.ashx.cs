/*
 * Handles an AJAX login post. It checks the captcha and the credentials, moves anonymous shopping
 * carts to the user, and answers either with a numeric status or with greeting HTML. Status codes:
 * 0 captcha mismatch, 1 when DetectionUser returns true, 2 no matching user, 3 account state 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using System.Xml;

namespace Web.cn
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class login : IHttpHandler, IRequiresSessionState
    {
        protected Models.User user = new Models.User();
        protected BLL.UserManager um = new BLL.UserManager();
        protected BLL.ShoppingCartManager scm = new BLL.ShoppingCartManager();
        protected BLL.GroupBuyShoppingCartManager gbscm = new BLL.GroupBuyShoppingCartManager();
        protected BLL.InBoxManager ibm = new BLL.InBoxManager();

        protected string basicSetXmlPath = "/cn/xml/website_set.xml";

        public void ProcessRequest(HttpContext context)
        {
            //验证码验证
            object checkCode = context.Session["mlCheckCode"];
            // The code is removed before comparing, so each captcha is good for one attempt only.
            // The comparison ignores case.
            context.Session.Remove("mlCheckCode");
            if (checkCode == null || string.Compare(context.Request.Form["code"], checkCode.ToString(), true) != 0)
            {
                context.Response.Write("0");
                return;
            }
            //验证用户名是否存在
            if (um.DetectionUser(context.Request.Form["userName"]))
            {
                context.Response.Write("1");
                return;
            }
            user.UserName = context.Request.Form["userName"];
            // The password is hashed with MD5Encrypt before lookup, so stored passwords must be in
            // the same form.
            user.UserPwd = new Web.Old_App_Code.DataEncryption().MD5Encrypt(context.Request.Form["userPwd"]);
            user.LanguageVersion = "zh-CN";
            DataTable dt = um.UserLogin(user);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                // A matching row with state 0 is refused before anything is stored in the session.
                if (Convert.ToInt32(dr["state"]) == 0)
                {
                    context.Response.Write("3");
                    return;
                }
                user.Id = Convert.ToInt32(dr["id"]);
                user.Email = dr["email"].ToString();
                user.RankId = Convert.ToInt32(dr["rankId"]);
                user.RankName = dr["rankName"].ToString();
                user.Money = Convert.ToDecimal(dr["money"]);
                user.PayPoints = Convert.ToInt32(dr["payPoints"]);

                // The user object is stored in the session and read back below for the greeting.
                context.Session["user"] = user;

                //为商品表修改购物车已登录
                if (HttpContext.Current.Request.Cookies["shopping_cart_mac"] != null)
                {
                    string mac = HttpContext.Current.Request.Cookies["shopping_cart_mac"].Value;
                    string uid = user.Id.ToString();
                    scm.ModifyShoopingCartUser(mac, uid);
                }
                //为团购表修改购物车已登录
                if (HttpContext.Current.Request.Cookies["group_buy_shopping_cart_mac"] != null)
                {
                    string mac = HttpContext.Current.Request.Cookies["group_buy_shopping_cart_mac"].Value;
                    string uid = user.Id.ToString();
                    gbscm.ModifyGroupBuyShoopingCartUser(mac, uid);
                }

                string title = "";
                XmlDocument doc = new XmlDocument();
                doc.Load(HttpContext.Current.Server.MapPath(basicSetXmlPath));
                // Expects a set/cn_title element with a value attribute in the site settings XML.
                XmlElement ele = (XmlElement)doc.SelectSingleNode("set/cn_title");
                title = ele.GetAttribute("value");

                int inBoxNoIsRead = ibm.GetInBoxNoIsReadByAddressee((context.Session["user"] as Models.User).UserName);
                context.Response.Write("您好，<span class=\"red\">" + HttpUtility.HtmlEncode((context.Session["user"] as Models.User).UserName) + "</span>，欢迎光临 <strong>" + title + "</strong>！" +
                    "&nbsp;<a href=\"/cn/member_center/my_order.html\">[&nbsp;会员中心&nbsp;]</a>&nbsp;<a class=\"mail\" href=\"/cn/member_center/in_box.html\">(<strong>" + inBoxNoIsRead + "</strong>)</a>&nbsp;<a href=\"/cn/user_exit.ashx\">[&nbsp;退出&nbsp;]</a>");
            }
            else
                context.Response.Write("2");
        }

        public bool IsReusable
        {
            get
            {
                // False gives each request its own handler instance, so the per-request user field
                // is not shared between requests.
                return false;
            }
        }
    }
}
