/*
 * Builds the pieces of a channel page from the category named by the "cid" query value: keyword
 * and description text, a slide advertisement block and a menu of subcategories. Each helper reads
 * "cid" on its own and queries the shared manager fields: cm for categories and cam for category
 * ads. Each helper swallows any exception and returns whatever it had built by then, so a failure
 * gives an empty or partly built result. Page_Load does nothing, so the helpers depend on no call
 * order, and each one repeats its own category lookup.
 */
using System;
using System.Text;
using BLL;
using System.Data;

namespace Web.cn
{
    public partial class channel : System.Web.UI.Page
    {
        //页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #region 关键字绑定
        //关键字绑定
        protected string KeywordsBind()
        {
            //出错时返回空字符串，防止浏览器解析错误
            string riKeywordsXmlStr = "";
            // The value "cid" is passed on as a raw string, and any error from the lookup ends in
            // the empty catch, which returns "".
            try
            {
                if (Request.QueryString["cid"] != null)
                {
                    DataTable dt = cm.GetCategoryById(Request.QueryString["cid"]);
                    if (dt.Rows.Count > 0)
                        riKeywordsXmlStr = dt.Rows[0]["keywords"].ToString();
                    // A keyword value gets a full-width comma appended, so "phone" becomes
                    // "phone，". An empty value, or no matching row, stays "" with no comma.
                    if (riKeywordsXmlStr != "")
                        riKeywordsXmlStr = riKeywordsXmlStr + "，";
                }
            }
            catch
            { }
            return riKeywordsXmlStr;
        }
        #endregion

        #region 描述绑定
        //描述绑定
        protected string DescriptionBind()
        {
            //出错时返回空字符串，防止浏览器解析错误
            string riDescriptionXmlStr = "";
            // This works like KeywordsBind but reads the "description" column of the same category
            // row.
            try
            {
                if (Request.QueryString["cid"] != null)
                {
                    DataTable dt = cm.GetCategoryById(Request.QueryString["cid"]);
                    if (dt.Rows.Count > 0)
                        riDescriptionXmlStr = dt.Rows[0]["description"].ToString();
                    if (riDescriptionXmlStr != "")
                        riDescriptionXmlStr = riDescriptionXmlStr + "，";
                }
            }
            catch
            { }
            return riDescriptionXmlStr;
        }
        #endregion

        #region 图片轮换广告板块
        //图片轮换广告板块
        protected StringBuilder SlidesAdBind()
        {
            //声明一个StringBuilder对象stb
            StringBuilder stb = new StringBuilder();
            // Unlike the other helpers, this one does not check "cid" before querying, so any
            // exception from the ad lookup leaves stb empty or partly built.
            try
            {
                //获取当前分类的广告
                DataTable dt = cam.GetCategoryAdByCategory(Request.QueryString["cid"]);
                //图片轮换广告板块HTML代码
                stb.AppendLine("<div class=\"container\">");
                stb.AppendLine("<div class=\"ad\">");
                stb.AppendLine("<ul class=\"slider\">");
                // Only the first ad row is used, and it supplies the link, image and alt text for
                // both slides. With no row, two fixed default images linking to "#" are used
                // instead.
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    stb.AppendLine("<li><a href=\"" + dr["slidesOneUrl"] + "\" target=\"_blank\"><img src=\"" + dr["slidesOne"] + "\" alt=\"" + dr["slidesOneAlt"] + "\" /></a></li>");
                    stb.AppendLine("<li><a href=\"" + dr["slidesTwoUrl"] + "\" target=\"_blank\"><img src=\"" + dr["slidesTwo"] + "\" alt=\"" + dr["slidesTwoAlt"] + "\" /></a></li>");
                }
                else
                {
                    stb.AppendLine("<li><a href=\"#\" target=\"_blank\"><img src=\"/cn/category_ad/ChannelSlides1.jpg\" alt=\"\" /></a></li>");
                    stb.AppendLine("<li><a href=\"#\" target=\"_blank\"><img src=\"/cn/category_ad/ChannelSlides2.jpg\" alt=\"\" /></a></li>");
                }
                stb.AppendLine("</ul>");
                // The number list has exactly two items, matching the two slides written above.
                stb.AppendLine("<ul class=\"num\">");
                stb.AppendLine("<li>1</li>");
                stb.AppendLine("<li>2</li>");
                stb.AppendLine("</ul>");
                stb.AppendLine("</div>");
                // The side image follows the same rule: it comes from the first ad row if one
                // exists, otherwise from a fixed default image.
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    stb.AppendLine("<a href=\"" + dr["slidesLeftUrl"] + "\" target=\"_blank\"><img class=\"float\" src=\"" + dr["slidesLeft"] + "\" alt=\"" + dr["slidesLeftAlt"] + "\" /></a>");
                }
                else
                    stb.AppendLine("<a href=\"#\" target=\"_blank\"><img class=\"float\" src=\"/cn/category_ad/ChannelSlidesLeft.jpg\" alt=\"\" /></a>");
                stb.AppendLine("<span class=\"clear\"></span>");
                // This closes the outer container div opened at the start.
                stb.AppendLine("</div>");
            }
            catch
            { }
            return stb;
        }
        #endregion

        #region 分类展示板块
        //分类展示板块
        protected StringBuilder CategoryBind()
        {
            //声明一个StringBuilder对象stb
            StringBuilder stb = new StringBuilder();
            try
            {
                // Without "cid" nothing at all is appended, so an empty StringBuilder is returned.
                if (Request.QueryString["cid"] != null)
                {
                    //当前详细分类板块HTML代码
                    stb.AppendLine("<div class=\"container chanelmenu\">");
                    DataTable dtCategory = cm.GetCategoryById(Request.QueryString["cid"]);
                    // If no category matches, the result is only the empty container div.
                    if (dtCategory.Rows.Count > 0)
                    {
                        //绑定当前详细分类子板块
                        stb.AppendLine("<h3> <strong>" + dtCategory.Rows[0]["categoryName"] + "</strong> </h3>");
                        // This fetches the children of "cid", passing "zh-CN" and 1 as the
                        // language and show arguments named by the method.
                        DataTable dt = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(Request.QueryString["cid"], "zh-CN", 1);
                        //当前详细分类子板块HTML代码
                        stb.AppendLine("<span>");
                        // The counter caps the menu at eight child links. The loop still visits
                        // every row but appends nothing after eight, so eleven children give eight
                        // links.
                        int i = 0;
                        foreach (DataRow dr in dt.Rows)
                            if (i < 8)
                            {
                                stb.AppendLine("<a href=\"goods_list.html?cid=" + dr["categoryIdentity"] + "\">" + dr["categoryName"] + "</a>");
                                i++;
                            }
                        // A closing "all categories" link points to the current category itself
                        // and ends the span.
                        stb.AppendLine("<a href=\"goods_list.html?cid=" + dtCategory.Rows[0]["categoryIdentity"] + "\">全部分类</a></span>");
                    }
                    stb.AppendLine("</div>");
                }
            }
            catch
            { }
            return stb;
        }
        #endregion
           
        protected string xmlPath = "/cn/xml/channel.xml";
        /// <summary>
        /// These managers are created once per page instance and shared by all the helpers.
        /// </summary>
        protected CategoryAdManager cam = new CategoryAdManager();
        protected BrandManager bm = new BrandManager();
        protected CategoryManager cm = new CategoryManager();
    }
}
