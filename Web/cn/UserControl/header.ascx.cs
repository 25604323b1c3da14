/*
 * Header user control for the zh-CN storefront. On first load, a "kw" query value is stored as a
 * keyword record through KeyWordsManager. Each of the four Bind methods builds one HTML fragment
 * in a StringBuilder: a brand strip, a welcome bar, a category menu with top navigation and drop
 * menus, and a hot-keyword line. They take switches and titles from two XML settings files, and
 * rows from category, brand, custom-navigation, inbox and keyword managers. Each method swallows
 * any exception and returns whatever it appended up to that point, so a failure gives a partial or
 * empty fragment rather than an error page.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml;
using BLL;
using Models;

namespace Web.cn.UserControl
{
    public class header : System.Web.UI.UserControl
    {
        /// <summary>
        /// These are site-relative paths mapped with Server.MapPath. The XML file is loaded again
        /// on every Bind call that uses it.
        /// </summary>
        protected string basicSetXmlPath = "/cn/xml/website_set.xml";
        protected string moduleSetXmlPath = "/cn/xml/module_set.xml";
        protected CustomNavigationManager cnm = new CustomNavigationManager();
        protected BrandManager bm = new BrandManager();
        protected CategoryManager cm = new CategoryManager();
        protected KeyWordsManager kwm = new KeyWordsManager();
        protected KeyWords kw = new KeyWords();
        protected BLL.InBoxManager ibm = new BLL.InBoxManager();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Every first-load request carrying "kw" adds a keyword record tagged "zh-CN"
                // through AddKeyWords.
                if (Request.QueryString["kw"] != null)
                {
                    kw.KeyWord = Request.QueryString["kw"];
                    kw.LanguageVersion = "zh-CN";
                    kwm.AddKeyWords(kw);
                }
            }
        }
        /// <summary>
        /// 品牌绑定
        /// </summary>
        /// <returns></returns>
        protected StringBuilder BrandBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Server.MapPath(moduleSetXmlPath));
                // If set/top_brand is missing, the "as" cast gives null and GetAttribute throws,
                // so the caught error returns an empty builder. The block is written only when
                // isShow is exactly the lowercase string "true".
                XmlElement topBrand = xmlDoc.SelectSingleNode("set/top_brand") as XmlElement;
                if (topBrand.GetAttribute("isShow") == "true")
                {
                    DataTable dt = bm.GetBrandByLanguage("zh-CN");
                    sb.AppendLine("<div class=\"brand\">");
                    sb.AppendLine("<div>");
                    sb.AppendLine("<h6>" + topBrand.GetAttribute("title") + "：</h6>");
                    // Each brand row becomes one linked logo. The brandUrl, brandLogo and
                    // brandName columns fill the href, src and alt attributes.
                    foreach (DataRow dr in dt.Rows)
                    {
                        sb.AppendLine("<a href=\"" + dr["brandUrl"] + "\"><img src=\"" + dr["brandLogo"] + "\" alt=\"" + dr["brandName"] + "\" /></a>");
                    }
                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");
                }
            }
            catch { }
            return sb;
        }
        /// <summary>
        /// 用户绑定
        /// </summary>
        /// <returns></returns>
        protected StringBuilder UserBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                string cnEnterpriseSortName = "";
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Server.MapPath(basicSetXmlPath));
                // The value attribute of cn_enterprise_sort_name supplies the site name used in
                // both greeting variants below.
                XmlElement cnsortname = (XmlElement)xmlDoc.SelectSingleNode("set/cn_enterprise_sort_name");
                cnEnterpriseSortName = cnsortname.GetAttribute("value");
                sb.AppendLine("<div class=\"wel\">");
                sb.AppendLine("<div class=\"width1000\">");
                sb.AppendLine("<p class=\"top_function\">");
                sb.AppendLine("<a href=\"/cn/member_center/my_order.html\" class=\"order\">我的订单</a><a href=\"/cn/shopping_cart.html\" class=\"shopping_car\">我的购物车</a><a href=\"/cn/help_center/help_list.html\" class=\"help\">帮助中心</a><a href=\"/cn/news_center/news_list.html\" class=\"into\">资讯中心</a><a href=\"/cn/recruitment/recruitment_list.html\" class=\"human\">人才招聘</a><a href=\"/cn/online_message.html\" class=\"omessage\">在线留言</a>");
                sb.AppendLine("<p id=\"puser\">");
                // In the logged-in branch, the session user is cast to User. Its UserName is used
                // to count unread inbox messages and is HTML-encoded before it appears in the
                // greeting.
                if (Session["user"] != null)
                {
                    int inBoxNoIsReadNum = ibm.GetInBoxNoIsReadByAddressee((HttpContext.Current.Session["user"] as User).UserName);
                    sb.AppendLine("您好，<span class=\"red\">" + HttpUtility.HtmlEncode((HttpContext.Current.Session["user"] as User).UserName) + "</span>，欢迎光临 <strong>" + cnEnterpriseSortName + "</strong>！&nbsp;<a href=\"/cn/member_center/my_order.html\">[&nbsp;会员中心&nbsp;]</a>&nbsp;<a class=\"mail\" href=\"/cn/member_center/in_box.html\">(<strong>" + inBoxNoIsReadNum + "</strong>)</a>&nbsp;<a href=\"/cn/user_exit.ashx\">[&nbsp;退出&nbsp;]</a>");
                }
                else//登陆
                {
                    // For a visitor with no "user" session, the login and register links open in a
                    // thickbox iframe. The iframe size is passed as query parameters.
                    sb.AppendLine("您好，欢迎光临 <strong>" + cnEnterpriseSortName + "</strong>！&nbsp;<a href=\"/cn/login.html?TB_iframe=true&height=370&width=640\" class=\"thickbox\">[<span class=\"red\">登录</span></a> /&nbsp;<a href=\"/cn/register.html?TB_iframe=true&height=370&width=640\" class=\"thickbox\">注册]</a>");
                }
                sb.AppendLine("<p>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
            }
            catch { }
            return sb;
        }
        /// <summary>
        /// 菜单导航绑定
        /// </summary>
        /// <returns></returns>
        protected StringBuilder MenuNavigationBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Server.MapPath(moduleSetXmlPath));
                XmlElement brand = xmlDoc.SelectSingleNode("set/navigation_brand") as XmlElement;
                // allCategory holds the shown zh-CN categories whose parent id is the fixed value
                // passed here, and each one becomes a panel in the side category menu. topCategory
                // holds shown categories with navigation type 0, and feeds the top bar and its
                // drop menus.
                DataTable allCategory = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow("00000000-0000-0000-0000-000000000000", "zh-CN", 1);
                DataTable topCategory = cm.GetCategoryByNavigationTypeAndLanguageVersionAndIsShow(0, "zh-CN", 1);
                sb.AppendLine("<div class=\"menu\">");
                sb.AppendLine("<div class=\"hcategory2\" id=\"categorybox\">");
                sb.AppendLine("<div class=\"navin clearfix\">");
                sb.AppendLine("<div class=\"search_bar clearfix\">");
                sb.AppendLine("<div class=\"hcategory2\" id=\"categorybox2\">");
                sb.AppendLine("<div class=\"cate-tit\" id=\"cate_tit\"><a href=\"/cn/goods_list.html\" title=\"全部商品分类\"><span>全部商品分类</span></a></div>");
                sb.AppendLine("<div class=\"category_bar\" id=\"category_bar\">");
                sb.AppendLine("<div class=\"cate-tb\"></div>");
                sb.AppendLine("<div id=\"cate_bar\">");
                // topnum counts panels from 1, giving CSS classes top_1, top_2 and so on in row
                // order.
                int topnum = 1;
                foreach (DataRow dr in allCategory.Rows)
                {
                    sb.AppendLine("<div class=\"cate_item\">");
                    sb.AppendLine("<div class=\"cate_title\">");
                    sb.AppendLine("<h3><strong><a href=\"/cn/channel.html?cid=" + dr["id"] + "\">" + dr["categoryName"] + "</a></strong></h3>");
                    sb.AppendLine("<em></em>");
                    sb.AppendLine("</div>");
                    sb.AppendLine("<div class=\"citem top_" + topnum + "\">");
                    sb.AppendLine("<div class=\"citem_left\">");
                    sb.AppendLine("<div class=\"all_cate_tit\">全部分类</div>");
                    sb.AppendLine("<dl>");
                    // Two levels under each category are written: children as dt and grandchildren
                    // as dd. Each level is a separate query, so the number of queries grows with
                    // the size of the category tree.
                    DataTable dtleft = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(dr["id"].ToString(), "zh-CN", 1);
                    foreach (DataRow drleft in dtleft.Rows)
                    {
                        sb.AppendLine("<dt><a href=\"goods_list.html?cid=" + drleft["categoryIdentity"] + "\">" + drleft["categoryName"] + "</a> </dt>");
                        DataTable dtleftchild = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(drleft["id"].ToString(), "zh-CN", 1);
                        foreach (DataRow drleftchild in dtleftchild.Rows)
                        {
                            sb.AppendLine("<dd><a href=\"/cn/goods_list.html?cid=" + drleftchild["categoryIdentity"] + "\">" + drleftchild["categoryName"] + "</a></dd>");
                        }
                    }
                    sb.AppendLine("</dl>");
                    sb.AppendLine("</div>");
                    // When navigation_brand isShow is "true", each panel gets a brand column. It
                    // is filled from brands matching the panel's categoryIdentity, and each link
                    // carries both cid and bid.
                    if (brand.GetAttribute("isShow") == "true")
                    {
                        sb.AppendLine("<div class=\"citem_right\">");
                        sb.AppendLine("<dl class=\"brands\">");
                        sb.AppendLine("<dt>" + brand.GetAttribute("title") + "</dt>");
                        sb.AppendLine("<dd>");
                        DataTable dtbrand = bm.GetBrandByCategoryIdentity(Convert.ToInt32(dr["categoryIdentity"]));
                        foreach (DataRow drbrand in dtbrand.Rows)
                        {
                            sb.AppendLine("<em><a href=\"/cn/goods_list.html?cid=" + dr["categoryIdentity"] + "&bid=" + drbrand["id"] + "\">" + drbrand["brandName"] + "</a></em>");
                        }
                        sb.AppendLine("</dd>");
                        sb.AppendLine("</dl>");
                        sb.AppendLine("</div>");
                    }
                    sb.AppendLine("<span class=\"clear\"></span>");
                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");
                    topnum++;
                }
                sb.AppendLine("<div class=\"allcate\"><a href=\"/cn/goods_list.html\">全部商品分类</a></div>");
                sb.AppendLine("<div class=\"catebom\"></div>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("<ul id=\"navMenu\">");
                sb.AppendLine("<li><a href=\"/cn/index.html\" class=\"home\">首页</a></li>");

                // Each top-bar item gets rel="dropmenu" plus its categoryIdentity. The second loop
                // below writes a div with the same string as its id, which pairs each item with
                // its drop menu. Custom navigation links and a fixed item follow.
                foreach (DataRow dr in topCategory.Rows)
                {
                    sb.AppendLine("<li><a href=\"/cn/channel.html?cid=" + dr["id"] + "\" rel=\"dropmenu" + dr["categoryIdentity"] + "\">" + dr["categoryName"] + "</a></li>");
                }
                DataTable customNavigation = cnm.GetAllCustomNavigation();
                foreach (DataRow dr in customNavigation.Rows)
                {
                    sb.AppendLine("<li><a class=\"last\" href=\"" + dr["url"] + "\">" + dr["title"] + "</a></li>");
                }
                sb.AppendLine("<li><a class=\"last\" href=\"javascript:void();\" onclick=\"art.dialog.tips('体验版此功能未开通！',1.5);\">秒杀团购</a></li>");
                sb.AppendLine("</ul>");
                // This second pass over topCategory builds one drop menu per top category, in the
                // same order as the bar items above.
                foreach (DataRow dr in topCategory.Rows)
                {
                    // The brands are fetched even when brand display is switched off. They are
                    // only written inside the isShow check further down.
                    DataTable dtbrand = bm.GetBrandByCategoryIdentity(Convert.ToInt32(dr["categoryIdentity"]));
                    sb.AppendLine("<div id=\"dropmenu" + dr["categoryIdentity"] + "\" class=\"dropMenu\">");
                    sb.AppendLine("<dl>");
                    DataTable dtlx = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(dr["id"].ToString(), "zh-CN", 1);
                    foreach (DataRow drtl in dtlx.Rows)
                    {
                        sb.AppendLine("<dt><a href=\"/cn/goods_list.html?cid=" + drtl["categoryIdentity"] + "\" class=\"title_menu\">" + drtl["categoryName"] + "</a></dt>");
                        DataTable dtlxc = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(drtl["id"].ToString(), "zh-CN", 1);
                        // When a child category has no sub-categories, a 1px hidden dd is written
                        // so that every dt still has a matching dd.
                        if (dtlxc.Rows.Count > 0)
                        {
                            sb.AppendLine("<dd>");
                            for (int i = 0; i < dtlxc.Rows.Count; i++)
                            {
                                sb.AppendLine("<a href=\"/cn/goods_list.html?cid=" + dtlxc.Rows[i]["categoryIdentity"] + "\" >" + dtlxc.Rows[i]["categoryName"] + "</a>");
                            }
                            sb.AppendLine("</dd>");
                        }
                        else
                        {
                            sb.AppendLine("<dd style=\"height:1px; overflow:hidden;\"></dd>");
                        }

                    }
                    sb.AppendLine("</dl>");
                    if (brand.GetAttribute("isShow") == "true")
                    {
                        sb.AppendLine("<div class=\"brand_menu\">");
                        sb.AppendLine("<p><strong>" + brand.GetAttribute("title") + "</strong></p>");
                        foreach (DataRow drb in dtbrand.Rows)
                        {
                            sb.AppendLine("<p><a href=\"/cn/goods_list.html?cid=" + dr["categoryIdentity"] + "&bid=" + drb["id"] + "\">" + drb["brandName"] + "</a></p>");
                        }
                        sb.AppendLine("</div>");
                    }
                    sb.AppendLine("</div>");
                }
                sb.AppendLine("<div class=\"clear\"></div>");
                sb.AppendLine("</div>");
            }
            catch { }
            return sb;
        }
        /// <summary>
        /// 热门关键词绑定
        /// </summary>
        /// <returns></returns>
        protected StringBuilder KeyWordsBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.AppendLine("<p>");
                sb.AppendLine("<strong>热门搜索：</strong>");
                // The ten top keywords shown are listed. Each keyword is URL-encoded in the href
                // and HTML-encoded in the link text.
                DataTable dt = kwm.GetKeyWordsByTopAndIsShow(10, 1);
                foreach (DataRow dr in dt.Rows)
                {
                    sb.AppendLine("<a href=\"/cn/goods_list.html?kw=" + System.Web.HttpUtility.UrlEncode(dr["keyWord"].ToString()) + "\" class=\"red\">" + System.Web.HttpUtility.HtmlEncode(dr["keyWord"].ToString()) + "</a>");
                }
                sb.AppendLine("</p>");
            }
            catch { }
            return sb;
        }
    }
}
