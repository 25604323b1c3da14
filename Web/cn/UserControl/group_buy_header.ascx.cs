/*
 * Builds header HTML for the Chinese group-buy pages as strings. GroupBuyCategoryBind produces a
 * search bar with an "all" link carrying the shelved zh-CN group-buy count, plus one link per
 * category returned by the category manager. UserBind produces the welcome strip: it reads the
 * enterprise short name from the site settings XML and switches its greeting on whether a "user"
 * session exists. Both return whatever was appended before an exception, so a failure yields
 * partial or empty markup instead of an error.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using BLL;
using Models;
using System.Xml;

namespace Web.cn.UserControl
{
    /// <summary>
    /// 全局头部
    /// </summary>
    public partial class group_buy_header : System.Web.UI.UserControl
    {
        // 实例化一个团购分类Manager
        protected GroupBuyCategoryManager gbcm = new GroupBuyCategoryManager();
        // 实例化一个团购Manager
        protected GroupBuyManager gbm = new GroupBuyManager();
        // 实例化一个站内信Manager
        protected InBoxManager ibm = new InBoxManager();

        // 设置网站基本信息XML设置文件物理路径
        protected string basicSetXmlPath = "/cn/xml/website_set.xml";

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 绑定团购分类
        /// </summary>
        /// <returns>StringBuilder</returns>
        protected StringBuilder GroupBuyCategoryBind()
        {
            StringBuilder gbc = new StringBuilder();
            try
            {
                // The opening tags are appended first, so if a later call throws, the returned
                // builder holds this div without its closing tags.
                gbc.AppendLine("<div class=\"search\"><p>");
                
                // 获取团购记录数
                int totle = gbm.GetGroupBuyBylanguageVersionAndIsShelves("zh-CN", 1);

                // 获取一级团购分类
                DataTable gbcDT = gbcm.GetGroupBuyCategoryByTopAndIsShowAndLanguageAndIsShelves(10, 1, "zh-CN", 1);

                // The total is embedded in the link text; a count of 12 renders "(12)" after the
                // label.
                gbc.AppendLine("<a href=\"/cn/group_buy_list.html\">全部(" + totle + ")</a>");

                // 判断记录数
                if (gbcDT.Rows.Count > 0)
                {
                    // 循环读取记录
                    foreach (DataRow dr in gbcDT.Rows)
                        gbc.AppendLine("<a href=\"/cn/group_buy_list.html?cid=" + dr["id"] + "\">" + dr["categoryName"] + "(" + dr["count"] + ")</a>");
                }
                gbc.AppendLine("</p></div>");
            }
            catch
            {

            }
            return gbc;
        }

        /// <summary>
        /// 绑定用户
        /// </summary>
        /// <returns>StringBuilder</returns>
        protected StringBuilder UserBind()
        {
            StringBuilder user = new StringBuilder();
            try
            {
                //　获取企业简称
                string enterpriseShortForm = "";

                // 读取XML文件获取设置的企业简称
                XmlDocument xmlDoc = new XmlDocument();
                // basicSetXmlPath is site-relative and mapped to a physical file on each call. A
                // missing file throws here, and since nothing has been appended yet, the method
                // returns an empty builder.
                xmlDoc.Load(Server.MapPath(basicSetXmlPath));
                // The short name is the "value" attribute of set/cn_enterprise_sort_name. If that
                // node is absent, the cast gives null and GetAttribute throws, again returning an
                // empty builder.
                XmlElement enterpriseShortFormXE = (XmlElement)xmlDoc.SelectSingleNode("set/cn_enterprise_sort_name");
                enterpriseShortForm = enterpriseShortFormXE.GetAttribute("value");
                
                user.AppendLine("<div class=\"wel\">");
                user.AppendLine("<div class=\"width1000\">");
                user.AppendLine("<p class=\"top_function\">");
                user.AppendLine("<a href=\"/cn/member_center/my_group_buy_order.html\" class=\"order\">团购订单</a><a href=\"/cn/help_center/help_list.html\" class=\"help\">帮助中心</a><a href=\"/cn/news_center/news_list.html\" class=\"into\">资讯中心</a><a href=\"/cn/recruitment/recruitment_list.html\" class=\"human\">人才招聘</a><a href=\"/cn/online_message.html\" class=\"omessage\">在线留言</a>");
                user.AppendLine("<p id=\"puser\">");
                // A "user" session entry switches to the member greeting, showing the HTML-encoded
                // user name and the unread inbox count for that name. Without it, login and
                // register links open in a thickbox frame.
                if (Session["user"] != null)
                {
                    // 获取收件箱记录数
                    int inBoxNoReadCount = ibm.GetInBoxNoIsReadByAddressee((Session["user"] as User).UserName);

                    user.AppendLine("您好，<span class=\"red\">" + HttpUtility.HtmlEncode((Session["user"] as User).UserName) + "</span>，欢迎光临 <strong>"+ enterpriseShortForm +"</strong>！&nbsp;<a href=\"/cn/member_center/my_order.html\">[&nbsp;会员中心&nbsp;]</a>&nbsp;<a class=\"mail\" href=\"/cn/member_center/in_box.html\">(<strong>" + inBoxNoReadCount + "</strong>)</a>&nbsp;<a href=\"/cn/user_exit.ashx\">[&nbsp;退出&nbsp;]</a>");
                }
                else
                    user.AppendLine("您好，欢迎光临 <strong>" + enterpriseShortForm + "</strong>！&nbsp;<a href=\"/cn/login.html?TB_iframe=true&height=370&width=640\" class=\"thickbox\">[<span class=\"red\">登录</span></a> /&nbsp;<a href=\"/cn/register.html?TB_iframe=true&height=370&width=640\" class=\"thickbox\">注册]</a>");
                user.AppendLine("<p>");
                user.AppendLine("</div>");
                user.AppendLine("</div>");
            }
            catch
            {

            }
            return user;
        }
    }
}
