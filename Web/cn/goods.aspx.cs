/*
 * Renders a product detail page for the goods id in the query string. On first load, Page_Load
 * adds that id to a comma-separated recent-browse cookie and, for a signed-in user, stores a
 * browse record through ubm. The protected bind methods then each read the same id again, query
 * the business managers held in the fields, and return HTML built in a StringBuilder: gallery,
 * purchase box, detail tabs and three side lists. Every bind method wraps its work in a catch-all,
 * so a failed query or conversion returns whatever markup had been appended before the failure,
 * often an empty builder. The state they share is the query string, the cookie, the session user
 * and the manager fields.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Collections;
using System.Web;
using System.Xml;

namespace Web.cn
{
    /// <summary>
    /// 商品类
    /// </summary>
    public class goods : System.Web.UI.Page
    {
        /// <summary>
        /// Header, top ad and footer user controls placed on the page; they are declared so the
        /// code-behind can reach them, though no method in this class uses them.
        /// </summary>
        protected Web.cn.UserControl.header Header1;
        protected Web.cn.UserControl.top_ad Top_ad1;
        protected Web.cn.UserControl.footer Footer1;

        /// <summary>
        /// Application-relative path of the XML file whose root comment element carries the
        /// isBuyComment switch; GoodsDetailedBind maps it with Server.MapPath and loads it on every
        /// call.
        /// </summary>
        protected string goodsCommentXmlPath = "/cn/xml/goods_comment.xml";

        /// <summary>
        /// Business-layer managers, one instance per page object; each bind method calls only the
        /// ones it needs and issues its own queries, so results are not shared between methods.
        /// </summary>
        protected BLL.GoodsManager gm = new BLL.GoodsManager();
        protected BLL.GoodGalleryManager ggm = new BLL.GoodGalleryManager();
        protected BLL.GoodsEntitysManager gem = new BLL.GoodsEntitysManager();
        protected BLL.GoodsEntitysSpecificationsManager gesm = new BLL.GoodsEntitysSpecificationsManager();
        protected BLL.GoodsAttributeManager gam = new BLL.GoodsAttributeManager();
        protected BLL.ArticleTypeManager atm = new BLL.ArticleTypeManager();
        protected BLL.ArticleManager am = new BLL.ArticleManager();
        protected BLL.GoodsCommentManager gcm = new BLL.GoodsCommentManager();
        protected BLL.CommodityScoreManager csm = new BLL.CommodityScoreManager();
        protected BLL.CommentReplyManager crm = new BLL.CommentReplyManager();
        /// <summary>
        /// Single entity object that Page_Load fills with the user id and goods id before passing
        /// it to ubm.AddUserBrowse.
        /// </summary>
        protected Models.UserBrowse ub = new Models.UserBrowse();
        protected BLL.UserBrowseManager ubm = new BLL.UserBrowseManager();

        /// <summary>
        /// rm supplies the top-level regions for the freight region picker and fwm the freight rows
        /// of a goods' freight template; both are used only by GoodsEntitysBind.
        /// </summary>
        protected BLL.RegionManager rm = new BLL.RegionManager();
        protected BLL.FreightWayManager fwm = new BLL.FreightWayManager();

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Tracking runs only on the first request, so postbacks from the page do not append
            // the id again or write another browse record.
            if (!IsPostBack)
            {
                // Without an id nothing is tracked; the bind methods then fall back to empty
                // tables or to an id of 0.
                if (Request.QueryString["id"] != null)
                {
                    #region 最近浏览商品
                    //添加最近浏览商品
                    HttpCookie cookie;
                    //如果不存在Cookie，创建Cookie
                    if (System.Web.HttpContext.Current.Request.Cookies["recent_browse_goods"] == null)
                    {
                        // First visit with no recent_browse_goods cookie: the cookie starts as
                        // just this id, for example "15", and expires in 30 days.
                        cookie = new HttpCookie("recent_browse_goods");
                        //把该商品添加到Cookie中
                        cookie.Value = Request.QueryString["id"];
                        //设置Cookie超时
                        cookie.Expires = DateTime.Now.AddDays(30);
                        // Secure is false, so the browser also sends the cookie over plain HTTP.
                        cookie.Secure = false;
                        //回写Cookie的更改
                        System.Web.HttpContext.Current.Response.Cookies.Add(cookie);
                    }
                    else
                    {
                        //如果存在Cookie,检索是否已经添加了该商品
                        //获取Cookie
                        cookie = System.Web.HttpContext.Current.Request.Cookies["recent_browse_goods"];
                        //创建集合，查看该Cookie中是否包含了该商品
                        ArrayList list = ArrayList.Adapter(cookie.Value.Split(','));
                        //判断是否包含了商品
                        if (!list.Contains(Request.QueryString["id"]))
                        {
                            //如果当前商品不在Cookie中则将其新添加进Cookie中
                            //把商品添加到Cookie中
                            cookie.Value += ',' + Request.QueryString["id"];
                        }
                        //设置Cookie超时
                        cookie.Expires = DateTime.Now.AddDays(30);
                        // For an existing cookie the stored value is split on commas and the id is
                        // appended only if absent, keeping the list free of duplicates: "12,15"
                        // viewing 15 stays "12,15", viewing 20 becomes "12,15,20". Either way the
                        // expiry is pushed out another 30 days and the cookie is written back, so
                        // every view renews it.
                        cookie.Secure = false;
                        //回写Cookie的更改
                        System.Web.HttpContext.Current.Response.Cookies.Add(cookie);
                    }
                    #endregion

                    #region 用户商品浏览记录

                    // Only signed-in users get a stored browse record; anonymous visitors are
                    // tracked by the cookie alone.
                    if (Session["user"] != null)
                    {
                        // The session value is cast with as to Models.User, and its Id becomes the
                        // browsing user.
                        ub.User = (Session["user"] as Models.User).Id;
                        // Page_Load has no catch, unlike the bind methods, so a non-numeric id
                        // makes Convert.ToInt32 throw here after the cookie has already been
                        // updated.
                        ub.Goods = Convert.ToInt32(Request.QueryString["id"]);
                        // ub is a page field filled just above, so one record is written per first
                        // load of the page by a signed-in user.
                        ubm.AddUserBrowse(ub);
                    }


                    #endregion
                }
            }
        }

        /// <summary>
        /// 关键字绑定
        /// </summary>
        /// <returns></returns>
        protected string KeywordsBind()
        {
            // Returns the goods' keywords followed by a full-width comma, for example "phone,case"
            // becomes "phone,case，". With no id, no matching row, an empty field or any exception
            // the result is "".
            string keywords = "";
            try
            {
                if (Request.QueryString["id"] != null)
                {
                    // Queries the goods row itself; DescriptionBind repeats the same query rather
                    // than sharing this table.
                    DataTable dt_goods = gm.GetGoodsById(Convert.ToInt32(Request.QueryString["id"]));
                    if (dt_goods.Rows.Count > 0)
                        keywords += dt_goods.Rows[0]["keywords"].ToString();
                }
            }
            catch
            {
            }
            finally
            {
                // finally runs after a swallowed exception as well, and appends the separator only
                // when text was read, so an empty result stays empty.
                if (keywords != "")
                    keywords += "，";
            }
            // Never null: the worst case is the initial "".
            return keywords;
        }

        /// <summary>
        /// 描述绑定
        /// </summary>
        /// <returns></returns>
        protected string DescriptionBind()
        {
            // Same pattern as KeywordsBind applied to the description column: the text plus a
            // full-width comma, or "" when nothing is found or anything throws.
            string description = "";
            try
            {
                if (Request.QueryString["id"] != null)
                {
                    DataTable dt_goods = gm.GetGoodsById(Convert.ToInt32(Request.QueryString["id"]));
                    if (dt_goods.Rows.Count > 0)
                        description += dt_goods.Rows[0]["description"].ToString();
                }
            }
            catch
            {
            }
            finally
            {
                // The separator is added only to a non-empty description, so a blank field gives
                // "".
                if (description != "")
                    description += "，";
            }
            return description;
        }

        /// <summary>
        /// 商品大图片库
        /// </summary>
        /// <returns></returns>
        protected StringBuilder GoodGalleryBind()
        {
            // Builds the zoom gallery. The first gallery row becomes the large zoomable image
            // linked with id zoom1, and every row, the first included, becomes a thumbnail whose
            // rel names zoom1 and its own small image, so clicking a thumbnail swaps the main
            // view.
            StringBuilder sb = new StringBuilder();
            try
            {
                // Starts as an empty table so that, with no id, the row count is 0 and the wrapper
                // divs and an empty list are still written.
                DataTable dt_goodGallery = new DataTable();
                if (Request.QueryString["id"] != null)
                {
                    dt_goodGallery = ggm.GetGoodGalleryByGoods(Convert.ToInt32(Request.QueryString["id"]));
                }
                sb.AppendLine("<div class=\"proimg\">");
                sb.AppendLine("<div class=\"zoom-section\">");
                sb.AppendLine("<div class=\"zoom-small-image\">");
                // With no gallery rows the zoom-small-image div stays empty while the surrounding
                // structure is kept.
                if (dt_goodGallery.Rows.Count > 0)
                {
                    sb.AppendLine("<a href=\"" + dt_goodGallery.Rows[0]["bigImg"] + "\" class=\"cloud-zoom\" id=\"zoom1\" rel=\"adjustX: 10, adjustY:-4\">"
                        + "<img src=\"" + dt_goodGallery.Rows[0]["smallImg"] + "\" alt=\"" + dt_goodGallery.Rows[0]["imgAlt"] + "\" /></a>");
                }
                sb.AppendLine("</div>");
                sb.AppendLine("<div class=\"zoom-desc\">");
                sb.AppendLine("<div class=\"infiniteCarousel\">");
                sb.AppendLine("<div class=\"wrapper\">");
                sb.AppendLine("<ul>");
                // One list item per gallery row, in the order the manager returns them; the
                // thumbImg column is shown, bigImg is the zoom target.
                foreach (DataRow item in dt_goodGallery.Rows)
                {
                    sb.AppendLine("<li>");
                    sb.AppendLine("<a href=\"" + item["bigImg"] + "\" class=\"cloud-zoom-gallery\" title=\"" + item["imgAlt"] + "\" " +
                            "rel=\"useZoom: 'zoom1', smallImage: '" + item["smallImg"] + "'\">" +
                            "<img class=\"zoom-tiny-image\" src=\"" + item["thumbImg"] + "\" alt=\"" + item["imgAlt"] + "\" /></a>");
                    sb.AppendLine("</li>");
                }
                sb.AppendLine("</ul>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                // The carousel script path is the prefix returned by TemplateCssLoad followed by
                // js/showpro/marque.js, and the tag is written after the thumbnail list.
                sb.AppendLine("<script type=\"text/javascript\" src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "js/showpro/marque.js\"></script>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");

            }
            catch
            {
            }
            // After an exception the builder is returned with whatever had been appended up to
            // that point.
            return sb;
        }

        /// <summary>
        /// 商品规格值绑定
        /// </summary>
        /// <returns></returns>
        protected StringBuilder SetSpecificationsValueList()
        {
            // Writes hidden inputs describing the starting choice of specifications. Rows are
            // walked in query order and only the first row of each distinct specification id
            // counts, so rows (spec 1, value 10), (spec 2, value 20), (spec 1, value 11) give
            // hdSpecificationsList "1,2" and hdSpecificationsValueList "10,20", the two lists
            // aligned by position.
            StringBuilder sb = new StringBuilder();
            try
            {
                // There is no null check on the id here; Convert.ToInt32 of a null string returns
                // 0, so goods 0 is queried instead of throwing.
                DataTable dt_goodsEntitysSpecifications = gesm.FrontDeskGetGoodsEntitysSpecificationsByGoods(Convert.ToInt32(Request.QueryString["id"]));
                ArrayList list_specifications = new ArrayList();
                string valueids = "";
                string valueList = "";
                // b turns true after the first pair is written and only decides whether a comma
                // goes in front of the next one.
                bool b = false;
                if (dt_goodsEntitysSpecifications.Rows.Count > 0)
                {
                    foreach (DataRow item in dt_goodsEntitysSpecifications.Rows)
                    {
                        // list_specifications holds specification ids already written; later rows
                        // for the same specification are skipped.
                        if (!list_specifications.Contains(Convert.ToInt32(item["specifications"])))
                        {

                            valueList += (b == false ? "" : ",") + item["specifications"].ToString();
                            valueids += (b == false ? "" : ",") + item["specificationsValue"].ToString();
                            list_specifications.Add(Convert.ToInt32(item["specifications"]));
                            b = true;
                        }
                    }
                    sb.AppendLine("<input id=\"hdSpecificationsList\" type=\"hidden\" value=\"" + valueList + "\" />");
                    sb.AppendLine("<input id=\"hdSpecificationsValueList\" type=\"hidden\" value=\"" + valueids + "\" />");
                    // hdGoodsEntitys takes the entity of the first specification row, the same row
                    // GoodsEntitysBind compares against when marking values as selected.
                    sb.AppendLine("<input id=\"hdGoodsEntitys\" type=\"hidden\" value=\"" + dt_goodsEntitysSpecifications.Rows[0]["goodsEntitys"] + "\" />");
                }
                else
                {
                    // Goods without specification rows expose the id of their first entity
                    // instead; if there is no entity row at all, indexing row 0 throws and the
                    // catch returns the builder empty.
                    DataTable dt_goodsEntitys = gem.GetGoodsEntitysByGoods(Convert.ToInt32(Request.QueryString["id"]));
                    sb.AppendLine("<input id=\"hdGoodsEntitys\" type=\"hidden\" value=\"" + dt_goodsEntitys.Rows[0]["id"] + "\" />");
                }

            }
            catch
            {
            }

            // Returns either the three hidden inputs, the single entity input, or nothing after an
            // exception.
            return sb;
        }

        /// <summary>
        /// 商品绑定
        /// </summary>
        /// <returns></returns>
        protected StringBuilder GoodsEntitysBind()
        {
            // Builds the purchase box: name, codes, price, rating, top attributes, specification
            // pickers, quantity, freight, promotion flags and share links, drawn from the shelves
            // row of the goods and its entity rows. With no id or no shelves row only the empty
            // proattr div is returned.
            StringBuilder sb = new StringBuilder();
            try
            {
                int id = 0;
                DataTable dt_shelvesGoods = new DataTable();
                if (Request.QueryString["id"] != null)
                {
                    id = Convert.ToInt32(Request.QueryString["id"]);
                    // GetShelvesGoodsById is used here and in GoodsDetailedBind, while the head
                    // metadata methods use GetGoodsById.
                    dt_shelvesGoods = gm.GetShelvesGoodsById(id);
                }
                //拼字符串

                sb.AppendLine("<div class=\"proattr\">");
                if (dt_shelvesGoods.Rows.Count > 0)
                {
                    // dr_shelvesGoods supplies name, goods number, score, freight flags and
                    // promotion flags for the rest of the method.
                    DataRow dr_shelvesGoods = dt_shelvesGoods.Rows[0];
                    sb.AppendLine("<h1>" + dr_shelvesGoods["goodsName"] + "</h1>");
                    // The first entity row supplies the article number, the sale and market prices
                    // and the inventory written further down.
                    DataTable dt_goodsEntitys = gem.GetGoodsEntitysByGoods(id);
                    sb.AppendLine("<p class=\"productcode\">商品编号：" + dr_shelvesGoods["goodsNo"] + " <span id=\"goodsArtno\">商品货号：" + dt_goodsEntitys.Rows[0]["goodsArtno"] + "</span></p>");
                    if (dt_goodsEntitys.Rows.Count > 0)
                    {
                        // {0:C} formats both prices with the current culture's currency symbol and
                        // decimals.
                        sb.AppendLine("<p class=\"saleprice\" id=\"pPrice\">会员价：<strong>" + string.Format("{0:C}", Convert.ToDecimal(dt_goodsEntitys.Rows[0]["salePrice"])) + "</strong> <del>市场价：" + string.Format("{0:C}", Convert.ToDecimal(dt_goodsEntitys.Rows[0]["marketPrice"])) + "</del></p>");
                    }
                    // A null score shows star00; otherwise the score falls into half-point
                    // buckets, for example 3.7 is in 3.5 to 4 and shows star035.gif. A score below
                    // 1 or above 5 matches no branch, and then no rating paragraph is written.
                    if (!Convert.IsDBNull(dr_shelvesGoods["scores"]))
                    {
                        double score = Convert.ToDouble(dr_shelvesGoods["scores"]);
                        if (score < 1.5 && score >= 1)
                        {
                            sb.AppendLine("<p id=\"pScore\">用户综合评分：<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star01.gif\" /><span>(已有" + dr_shelvesGoods["scoreNumber"] + "人评论)</span></p>");
                        }
                        else if (score < 2 && score >= 1.5)
                        {
                            sb.AppendLine("<p id=\"pScore\">用户综合评分：<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star015.gif\" /><span>(已有" + dr_shelvesGoods["scoreNumber"] + "人评论)</span></p>");
                        }
                        else if (score < 2.5 && score >= 2)
                        {
                            sb.AppendLine("<p id=\"pScore\">用户综合评分：<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star02.gif\" /><span>(已有" + dr_shelvesGoods["scoreNumber"] + "人评论)</span></p>");
                        }
                        else if (score < 3 && score >= 2.5)
                        {
                            sb.AppendLine("<p id=\"pScore\">用户综合评分：<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star025.gif\" /><span>(已有" + dr_shelvesGoods["scoreNumber"] + "人评论)</span></p>");
                        }
                        else if (score < 3.5 && score >= 3)
                        {
                            sb.AppendLine("<p id=\"pScore\">用户综合评分：<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star03.gif\" /><span>(已有" + dr_shelvesGoods["scoreNumber"] + "人评论)</span></p>");
                        }
                        else if (score < 4 && score >= 3.5)
                        {
                            sb.AppendLine("<p id=\"pScore\">用户综合评分：<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star035.gif\" /><span>(已有" + dr_shelvesGoods["scoreNumber"] + "人评论)</span></p>");
                        }
                        else if (score < 4.5 && score >= 4)
                        {
                            sb.AppendLine("<p id=\"pScore\">用户综合评分：<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star04.gif\" /><span>(已有" + dr_shelvesGoods["scoreNumber"] + "人评论)</span></p>");
                        }
                        else if (score < 5 && score >= 4.5)
                        {
                            sb.AppendLine("<p id=\"pScore\">用户综合评分：<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star045.gif\" /><span>(已有" + dr_shelvesGoods["scoreNumber"] + "人评论)</span></p>");
                        }
                        else if (score == 5)
                        {
                            // Only exactly 5 reaches star05, because every lower bucket is
                            // half-open at its top.
                            sb.AppendLine("<p id=\"pScore\">用户综合评分：<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star05.gif\" /><span>(已有" + dr_shelvesGoods["scoreNumber"] + "人评论)</span></p>");
                        }
                    }
                    else
                    {
                        sb.AppendLine("<p id=\"pScore\">用户综合评分：<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star00.gif\" /><span>(已有" + dr_shelvesGoods["scoreNumber"] + "人评论)</span></p>");
                    }
                    sb.AppendLine("<ul class=\"proarrtinto\">");
                    // Only the first six attributes go into this summary list; GoodsDetailedBind
                    // fills tab2 with a top argument of 0.
                    DataTable dt_goodsAttribute = gam.FrontDeskGetGoodsAttributeByGoodAndTop(id, 6);
                    for (int i = 0; i < dt_goodsAttribute.Rows.Count; i++)
                    {
                        sb.AppendLine("<li>" + dt_goodsAttribute.Rows[i]["attributeName"] + "：<span>" + dt_goodsAttribute.Rows[i]["inputValue"] + "</span></li>");
                    }

                    sb.AppendLine("</ul>");
                    // The 更多属性 link targets #proarrt, and the tab2 link written by
                    // GoodsDetailedBind carries name proarrt.
                    sb.AppendLine("<p class=\"textright\"><a href=\"#proarrt\" id=\"proarrt\">更多属性</a></p>");
                    sb.AppendLine("<ul>");

                    // Specification rows are fetched again here, by the same call
                    // SetSpecificationsValueList makes, so both walk the rows in the same order.
                    DataTable dt_goodsEntitysSpecification = gesm.FrontDeskGetGoodsEntitysSpecificationsByGoods(id);

                    if (dt_goodsEntitysSpecification.Rows.Count > 0)
                    {
                        sb.AppendLine("<li id=\"liChooseSpecifications\">");
                        ArrayList list_specifications = new ArrayList();
                        ArrayList list_specificationsValue = new ArrayList();
                        sb.AppendLine("已选择：");
                        // The 已选择 line names the first value of each distinct specification, the
                        // same values SetSpecificationsValueList places in
                        // hdSpecificationsValueList; b only controls the spacing between names.
                        ArrayList list_choosedSpecifications = new ArrayList();
                        bool b = false;
                        foreach (DataRow dr in dt_goodsEntitysSpecification.Rows)
                        {
                            if (!list_choosedSpecifications.Contains(Convert.ToInt32(dr["specifications"])))
                            {
                                sb.AppendLine((b == false ? "" : "&nbsp;&nbsp;") + dr["specificationsValueName"].ToString());
                                list_choosedSpecifications.Add(Convert.ToInt32(dr["specifications"]));
                                b = true;
                            }
                        }
                        sb.AppendLine("</li>");
                        sb.AppendLine("<li id=\"liSpecifications\">");
                        // Each specification name is written once as a label, preceded by a line
                        // break unless it comes from row 0; each value id is written once even
                        // when several entities share it, tracked in list_specificationsValue.
                        for (int j = 0; j < dt_goodsEntitysSpecification.Rows.Count; j++)
                        {

                            DataRow dr = dt_goodsEntitysSpecification.Rows[j];

                            // specificationsType 0 renders the value as text in a strong tag; any
                            // other type renders the value's image with its name as alt text.
                            if (Convert.ToInt32(dr["specificationsType"]) == 0)
                            {
                                if (!list_specifications.Contains(Convert.ToInt32(dr["specifications"])))
                                {
                                    sb.AppendLine((j == 0 ? "" : "<br />") + dr["specificationsName"] + "：");
                                    list_specifications.Add(Convert.ToInt32(dr["specifications"]));
                                }
                                if (!list_specificationsValue.Contains(Convert.ToInt32(dr["specificationsValue"])))
                                {

                                    // Values whose entity equals row 0's entity get selectStrong,
                                    // so the initial highlight agrees with hdGoodsEntitys; the
                                    // click handler receives the entity, specification and value
                                    // ids as strings.
                                    sb.AppendLine("<strong  " + (dr["goodsEntitys"].ToString() == dt_goodsEntitysSpecification.Rows[0]["goodsEntitys"].ToString() ? "class='selectStrong'" : "class='strong'") +
                                        " onclick='chooseSpecifications(\"" + dr["goodsEntitys"] + "\",\"" + dr["specifications"] + "\",\"" + dr["specificationsValue"] + "\");'>"
                                        + dr["specificationsValueName"] + "</strong>");

                                    list_specificationsValue.Add(Convert.ToInt32(dr["specificationsValue"]));
                                }
                            }
                            else
                            {

                                if (!list_specifications.Contains(Convert.ToInt32(dr["specifications"])))
                                {
                                    sb.AppendLine((j == 0 ? "" : "<br />") + dr["specificationsName"] + "：");
                                    list_specifications.Add(Convert.ToInt32(dr["specifications"]));
                                }

                                if (!list_specificationsValue.Contains(Convert.ToInt32(dr["specificationsValue"])))
                                {
                                    // Image values call the same chooseSpecifications handler, but
                                    // the selection class is set on the img rather than on the
                                    // span.
                                    sb.AppendLine("<span onclick='chooseSpecifications(\""
                                        + dr["goodsEntitys"] + "\",\"" + dr["specifications"] + "\",\"" + dr["specificationsValue"] + "\");'><img "
                                        + (dr["goodsEntitys"].ToString() == dt_goodsEntitysSpecification.Rows[0]["goodsEntitys"].ToString() ? "class='selectStrong'" : "class='strong'")
                                        + " src=\"" + dr["specificationsValueImage"] + "\" alt=\"" + dr["specificationsValueName"] + "\" /></span>");

                                    list_specificationsValue.Add(Convert.ToInt32(dr["specificationsValue"]));
                                }
                            }
                        }
                        sb.AppendLine("</li>");
                    }
                    sb.AppendLine("<li>");
                    // The quantity box starts at 1 when the first entity has stock and at 0
                    // otherwise; onkeyup and onbeforepaste strip every non-digit, and maxlength
                    // caps input at five characters.
                    sb.AppendLine("<p class=\"number\">数量：<input id=\"btnCountJian\" type=\"button\" value=\"-\" />" +
                        "<span><input id=\"txtCount\" type=\"text\" value=\"" + (Convert.ToInt32(dt_goodsEntitys.Rows[0]["inventory"]) > 0 ? "1" : "0") + "\" " +
                        "maxlength=\"5\" onkeyup=\"value=value.replace(/[^\\d]/g,'')\" onbeforepaste=\"clipboardData.setData('text',clipboardData.getData('text').replace(/[^\\d]/g,''))\" /></span>" +
                        "<input id=\"btnCountJia\" type=\"button\" value=\"+\" /> [库存<span id=\"spInventory\">" + dt_goodsEntitys.Rows[0]["inventory"] + "</span>件]</p>");
                    sb.AppendLine("<a id=\"aAddShoppingCart\" class=\"shopcart\" href=\"#\"></a><a id=\"aFavorites\" class=\"addto\" href=\"#\" title=\"收藏该商品\"></a>");
                    sb.AppendLine("</li>");
                    sb.AppendLine("<li>");
                    // isFromFreight equal to 1 means the seller carries the freight, and the whole
                    // region picker is skipped.
                    if (Convert.ToInt32(dr_shelvesGoods["isFromFreight"]) == 1)
                        sb.AppendLine("<p><strong>运费：</strong>卖家承担运费</p>");
                    else
                    {
                        // Loads the freight rows of the goods' freight template; the loop below
                        // sets b as soon as any row has region "0", the value the code treats as
                        // nationwide.
                        DataTable dt_freightWay = fwm.GetFreightWayByFreightTemplate(Convert.ToInt32(dr_shelvesGoods["freightTemplate"]));
                        bool b = false;
                        string regionId = "";
                        foreach (DataRow dr in dt_freightWay.Rows)
                        {
                            // The region field is compared as text, so only a field that is
                            // exactly "0" counts; the loop stops at the first such row.
                            if (dr["region"].ToString() == "0")
                            {
                                b = true;
                                break;
                            }
                        }
                        sb.AppendLine("<p class=\"float\"><strong>运费：</strong></p>");
                        sb.AppendLine("<ul id=\"summary\">");
                        sb.AppendLine("<script type=\"text/javascript\">$(document).ready(function (){$('#storeinfo').hover(function(){ $(this).addClass('hover');},function(){$(\"a[s]\").removeClass('sbg');$(\".city\").hide();$(this).removeClass('hover');});});</script>");
                        sb.AppendLine("<li id=\"storeinfocontainer\" style=\"display: list-item;\"><span class=\"float\">送至</span>");
                        sb.AppendLine("<div id=\"storeinfo\">");
                        sb.AppendLine("<div class=\"i-storeinfo\">");
                        // With a nationwide row the label is 全国; otherwise the first
                        // comma-separated entry of the first row's region field is shown and also
                        // kept in regionId for matching below.
                        if (b)
                            sb.AppendLine("<div id=\"region\">全国</div>");
                        else
                        {
                            foreach (DataRow dr in dt_freightWay.Rows)
                            {
                                // The loop body breaks after one pass, so only the first freight
                                // row is read; with no rows the region div is omitted and regionId
                                // stays "".
                                sb.AppendLine("<div id=\"region\">" + dr["region"].ToString().Split(',').GetValue(0).ToString() + "</div>");
                                regionId = dr["region"].ToString().Split(',').GetValue(0).ToString();
                                break;
                            }

                        }
                        sb.AppendLine("</div>");

                        sb.AppendLine("<dl>");


                        // An empty iframe placed at fixed offsets with z-index -1, behind the
                        // dropdown content.
                        sb.AppendLine("<iframe style=\"position: absolute; z-index: -1; width: 340px; height: 28px; top: 170px; left: 66px;\" scrolling=\"no\" frameborder=\"0\"></iframe>");
                        sb.AppendLine("<dd>");

                        // Top-level regions in zh-CN fill the dropdown.
                        DataTable dt_allRegion = rm.GetRegionByParentRegionAndLanguageVersion(0, "zh-CN");

                        // 全部 passes '0' and 全国 to changeFreight, while each region below passes
                        // its name twice; every entry also passes the freight template id.
                        sb.AppendLine("<ul><li class=\"prov\"><a href=\"javascript:;\" s=\"0\" onclick=\"changeFreight('" + dr_shelvesGoods["freightTemplate"] + "','0','全国');\">全部</a> </li></ul>");
                        foreach (DataRow dr in dt_allRegion.Rows)
                        {
                            sb.AppendLine("<ul><li class=\"prov\"><a href=\"javascript:;\" s=\"" + dr["id"] +
                                "\" onclick=\"changeFreight('" + dr_shelvesGoods["freightTemplate"] + "','" + dr["regionName"] +
                                "','" + dr["regionName"] + "');\">" + dr["regionName"] + "</a> </li></ul>");
                        }
                        sb.AppendLine("</dd>");
                        sb.AppendLine("</dl>");
                        sb.AppendLine("</div>");
                        sb.AppendLine("</li>");
                        sb.AppendLine("</ul>");
                        sb.AppendLine("<p id=\"pFreight\" class=\"last\">");
                        // li records delivery way ids already printed, so each way appears once,
                        // taken from the first qualifying row. With b the qualifying rows have
                        // region "0"; otherwise rows whose region text contains regionId. Freight
                        // is printed with one decimal, for example 8 becomes "8.0元".
                        ArrayList li = new ArrayList();
                        foreach (DataRow dr in dt_freightWay.Rows)
                        {
                            if (b)
                            {
                                if (!li.Contains(Convert.ToInt32(dr["deliveryWayId"])) && dr["region"].ToString() == "0")
                                {
                                    sb.Append("<span>" + dr["deliveryWay"] + ":" + Convert.ToDecimal(dr["defaultFreight"]).ToString("0.0") + "元</span>");
                                    li.Add(Convert.ToInt32(dr["deliveryWayId"]));
                                }
                            }
                            else
                            {
                                if (!li.Contains(Convert.ToInt32(dr["deliveryWayId"])) && dr["region"].ToString().Contains(regionId))
                                {
                                    sb.Append("<span>" + dr["deliveryWay"] + ":" + Convert.ToDecimal(dr["defaultFreight"]).ToString("0.0") + "元</span>");
                                    li.Add(Convert.ToInt32(dr["deliveryWayId"]));
                                }
                            }

                        }
                        // The freight paragraph is closed with Append, not AppendLine, matching
                        // the spans written inside it.
                        sb.Append("</p>");
                    }
                    sb.AppendLine("<span class=\"clear\"></span>");
                    sb.AppendLine("<p>促销活动：</p>");
                    sb.AppendLine("<p  class=\"productcode\">");
                    // Each promotion flag equal to 1 selects seled.jpg, any other value
                    // seledb.jpg; the five lines differ only in the flag column and the label
                    // after the image.
                    sb.AppendLine("<img " + (Convert.ToInt32(dr_shelvesGoods["isOrderFromFreight"]) == 1 ? "src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/seled.jpg\" alt=\"参与\"" : "src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/seledb.jpg\" alt=\"不参与\"") + "\" alt=\"参与\"/>&nbsp;满额免运费&nbsp;");
                    sb.AppendLine("<img " + (Convert.ToInt32(dr_shelvesGoods["isDiscount"]) == 1 ? "src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/seled.jpg\" alt=\"参与\"" : "src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/seledb.jpg\" alt=\"不参与\"") + "\" alt=\"参与\"/>&nbsp;满额打折&nbsp;");
                    sb.AppendLine("<img " + (Convert.ToInt32(dr_shelvesGoods["isTotalReduce"]) == 1 ? "src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/seled.jpg\" alt=\"参与\"" : "src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/seledb.jpg\" alt=\"不参与\"") + "\" alt=\"参与\"/>&nbsp;满额减少&nbsp;");
                    sb.AppendLine("<img " + (Convert.ToInt32(dr_shelvesGoods["isGifts"]) == 1 ? "src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/seled.jpg\" alt=\"参与\"" : "src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/seledb.jpg\" alt=\"不参与\"") + "\" alt=\"参与\"/>&nbsp;满额赠送礼品&nbsp;");
                    sb.AppendLine("<img " + (Convert.ToInt32(dr_shelvesGoods["isSendIntegral"]) == 1 ? "src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/seled.jpg\" alt=\"参与\"" : "src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/seledb.jpg\" alt=\"不参与\"") + "\" alt=\"参与\"/>&nbsp;满额赠送积分");
                    sb.AppendLine("</p>");
                    sb.AppendLine("<span class=\"clear\"></span>");
                    sb.AppendLine("<p>");
                    sb.AppendLine("<em>分享到：</em>");
                    // Share buttons are marked with classes read by the external share script
                    // loaded on the next line over http.
                    sb.AppendLine("<span id=\"ckepop\"><a class=\"jiathis_button_qzone\">QQ空间</a> <a class=\"jiathis_button_tsina\">新浪微博</a> <a class=\"jiathis_button_tools_1\"></a><a class=\"jiathis_button_tools_2\"></a><a href=\"http://www.jiathis.com/share/\" class=\"jiathis jiathis_txt jiathis_separator jtico jtico_jiathis\" target=\"_blank\">更多</a> </span>");
                    sb.AppendLine("<script type=\"text/javascript\" src=\"http://v2.jiathis.com/code/jia.js\" charset=\"utf-8\"></script>");
                    sb.AppendLine("</p>");
                    sb.AppendLine("<span class=\"clear\"></span>");
                    sb.AppendLine("</li>");
                    sb.AppendLine("</ul>");
                }
                // The closing div is written even when no shelves row was found, so the result is
                // never completely empty unless an exception occurred before this point.
                sb.AppendLine("</div>");
            }
            catch
            {
            }
            return sb;
        }

        /// <summary>
        /// 商品详情绑定
        /// </summary>
        /// <returns></returns>
        protected StringBuilder GoodsDetailedBind()
        {
            // Builds the six-tab detail area: introduction, all attributes, scores and comments,
            // then three help-article tabs. The id defaults to 0 when absent, so every query then
            // runs for goods 0.
            StringBuilder sb = new StringBuilder();
            try
            {
                int id = 0;
                if (Request.QueryString["id"] != null)
                {
                    id = Convert.ToInt32(Request.QueryString["id"]);
                }
                #region 拼内容字符串
                sb.AppendLine("<div class=\"main\">");
                sb.AppendLine("<div class=\"content-box\">");
                sb.AppendLine("<div class=\"content-box-header\">");
                sb.AppendLine("<ul class=\"content-box-tabs\">");
                sb.AppendLine("<li><a href=\"#tab1\" class=\"default-tab\">商品介绍</a></li>");
                sb.AppendLine("<li><a href=\"#tab2\" name=\"proarrt\" class=\"morearrt\">规格参数</a></li>");
                sb.AppendLine("<li><a href=\"#tab3\">商品评价</a></li>");
                sb.AppendLine("<li><a href=\"#tab4\">选购指南</a></li>");
                sb.AppendLine("<li><a href=\"#tab5\">售后服务</a></li>");
                sb.AppendLine("<li><a href=\"#tab6\">如何购买</a></li>");
                #endregion
                sb.AppendLine("</ul>");
                sb.AppendLine("</div>");
                sb.AppendLine("<div class=\"content-box-content\">");
                sb.AppendLine("<div class=\"tab-content default-tab\" id=\"tab1\">");
                sb.AppendLine("<h3>商品介绍：</h3>");
                sb.AppendLine("<div class=\"tabcontain\">");
                //获取商品详情
                DataTable dt_shelvesGoods = gm.GetShelvesGoodsById(id);
                // goodsRemark is inserted as stored HTML, nested in a second tabcontain div.
                if (dt_shelvesGoods.Rows.Count > 0)
                    sb.AppendLine("<div class=\"tabcontain\">" + dt_shelvesGoods.Rows[0]["goodsRemark"].ToString() + "</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("<div class=\"tab-content\" id=\"tab2\">");
                sb.AppendLine("<h3>规格参数</h3>");
                sb.AppendLine("<div class=\"arrtinto\">");
                sb.AppendLine("<table>");
                // Passes 0 as the top argument where GoodsEntitysBind passes 6.
                DataTable dt_goodsAttribute = gam.FrontDeskGetGoodsAttributeByGoodAndTop(id, 0);
                foreach (DataRow item in dt_goodsAttribute.Rows)
                {
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td class=\"first_td\">" + item["attributeName"] + "：</td>");
                    sb.AppendLine("<td>" + item["inputValue"] + "</td>");
                    sb.AppendLine("</tr>");
                }

                sb.AppendLine("</table>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("<div class=\"tab-content\" id=\"tab3\">");

                // Score summary from csm; row 0 carries the scores and scoresNumber columns read
                // below.
                DataTable dt = csm.GetCommodityScoreByGoods(id);
                #region 星级
                sb.AppendLine("<div class=\"comment_star tabcontain\">");
                sb.AppendLine("<div class=\"contain_star\"  id=\"divScore\">");
                sb.AppendLine("<div>");
                sb.AppendLine("<p><em>宝贝与描述相符</em></p>");
                sb.AppendLine("<p>");

                DataRow dr = dt.Rows[0];
                string score = dr["scores"].ToString();
                if (!Convert.IsDBNull(dr["scores"]))
                {
                    #region 根据评分获取星级
                    // The printed number is the lower bound of the half-point bucket, not the raw
                    // score: 3.7 prints 3.5 with star035.gif, and a score outside 1 to 5 prints
                    // nothing, leaving the paragraph unclosed.
                    double d = Convert.ToDouble(dr["scores"]);
                    if (d >= 1 && d < 1.5)
                        sb.AppendLine("<strong>1</strong>分<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star01.gif\" /></p>");
                    else if (d >= 1.5 && d < 2)
                        sb.AppendLine("<strong>1.5</strong>分<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star015.gif\" /></p>");
                    else if (d >= 2 && d < 2.5)
                        sb.AppendLine("<strong>2</strong>分<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star02.gif\" /></p>");
                    else if (d >= 2.5 && d < 3)
                        sb.AppendLine("<strong>2.5</strong>分<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star025.gif\" /></p>");
                    else if (d >= 3 && d < 3.5)
                        sb.AppendLine("<strong>3</strong>分<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star03.gif\" /></p>");
                    else if (d >= 3.5 && d < 4)
                        sb.AppendLine("<strong>3.5</strong>分<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star035.gif\" /></p>");
                    else if (d >= 4 && d < 4.5)
                        sb.AppendLine("<strong>4</strong>分<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star04.gif\" /></p>");
                    else if (d >= 4.5 && d < 5)
                        sb.AppendLine("<strong>4.5</strong>分<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star045.gif\" /></p>");
                    else if (d == 5)
                        sb.AppendLine("<strong>5</strong>分<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star05.gif\" /></p>");
                    #endregion
                }
                else
                    sb.AppendLine("<strong>0</strong>分<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star00.gif\" /></p>");

                // The count of scorers is shown whether or not a score exists.
                sb.AppendLine("<p>(已有<span>" + dr["scoresNumber"] + "</span>人进行评分)</p>");
                sb.AppendLine("</div>");
                sb.AppendLine("<div class=\"second_img\">");
                if (!Convert.IsDBNull(dr["scores"]))
                {
                    #region 星级标尺
                    // The ruler marker moves 40px left per half point, from right 410px at 0 to
                    // 10px at 5, so right equals 410 minus 80 times the bucket; 3.5 sits at 130px.
                    double d = Convert.ToDouble(dr["scores"]);
                    if (d >= 1 && d < 1.5)
                        sb.AppendLine("<strong style=\"right: 330px;\">1</strong>");
                    else if (d >= 1.5 && d < 2)
                        sb.AppendLine("<strong style=\"right: 290px;\">1.5</strong>");
                    else if (d >= 2 && d < 2.5)
                        sb.AppendLine("<strong style=\"right: 250px;\">2</strong>");
                    else if (d >= 2.5 && d < 3)
                        sb.AppendLine("<strong style=\"right: 210px;\">2.5</strong>");
                    else if (d >= 3 && d < 3.5)
                        sb.AppendLine("<strong style=\"right: 170px;\">3</strong>");
                    else if (d >= 3.5 && d < 4)
                        sb.AppendLine("<strong style=\"right: 130px;\">3.5</strong>");
                    else if (d >= 4 && d < 4.5)
                        sb.AppendLine("<strong style=\"right:90px;\">4</strong>");
                    else if (d >= 4.5 && d < 5)
                        sb.AppendLine("<strong style=\"right: 50px;\">4.5</strong>");
                    else if (d == 5)
                        sb.AppendLine("<strong style=\"right: 10px;\">5</strong>");
                    #endregion
                }
                else
                    sb.AppendLine("<strong style=\"right: 410px;\">0</strong>");
                // The ruler image follows the marker inside second_img and uses the same template
                // prefix as the stars.
                sb.AppendLine("<img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/score.gif\" alt=\"星级标尺\" />");
                sb.AppendLine("</div>");
                sb.AppendLine("<span class=\"clear\"></span>");
                sb.AppendLine("</div>");
                // The XML is loaded with XmlResolver set to null, so no external DTD or entity is
                // fetched. The root element must be named comment; if it is missing xe2 is null,
                // the next line throws and the catch ends the method.
                XmlDocument xDoc = new XmlDocument();      //创建实例
                xDoc.XmlResolver = null;
                xDoc.Load(Server.MapPath(goodsCommentXmlPath));

                XmlElement xe2 = xDoc.SelectSingleNode("comment") as XmlElement;
                // isBuyComment exactly "true" enables the score form here, the 我要评价 link and the
                // comment form below; any other value hides them and shows the comment count
                // instead.
                if (xe2.GetAttribute("isBuyComment") == "true")
                {
                    sb.AppendLine("<form id=\"formScore\" action=\"\" defaultbutton=\"btnScoreSubmit\"><ul>");
                    sb.AppendLine("<li class=\"first_li\">商品评分：</li>");
                    // Radio values 1 to 5 are whole stars, while the displayed average above uses
                    // half-point buckets.
                    sb.AppendLine("<li><input type=\"radio\" name=\"commodityScore\" value=\"1\" /><img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star01.gif\" alt=\"一星级\" /></li>");
                    sb.AppendLine("<li><input type=\"radio\" name=\"commodityScore\" value=\"2\" /><img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star02.gif\" alt=\"二星级\" /></li>");
                    sb.AppendLine("<li><input type=\"radio\" name=\"commodityScore\" value=\"3\" /><img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star03.gif\" alt=\"三星级\" /></li>");
                    sb.AppendLine("<li><input type=\"radio\" name=\"commodityScore\" value=\"4\" /><img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star04.gif\" alt=\"四星级\" /></li>");
                    sb.AppendLine("<li><input type=\"radio\" name=\"commodityScore\" value=\"5\" /><img src=\"" + new Web.Old_App_Code.TemplateLoad().TemplateCssLoad() + "images/star05.gif\" alt=\"五星级\" /></li>");
                    sb.AppendLine("<li><input id=\"btnScoreSubmit\" class=\"btn\" type=\"submit\" value=\"提交评分\" /></li>");
                    sb.AppendLine("</ul></form>");
                }
                sb.AppendLine("</div>");
                #endregion

                #region 商品评论
                // Top 0 is passed for comments as well, and every returned row is listed.
                DataTable dt_goodsComment = gcm.GetGoodsCommentByGoodsAndTop(id, 0);
                sb.AppendLine("<div class=\"comment_title\">");
                // + binds tighter than ==, so the attribute is compared as (value + "") == "true",
                // the same test as above.
                sb.AppendLine(xe2.GetAttribute("isBuyComment") + "" == "true" ? "<a href=\"#comment\">我要评价</a>" : "<span>商品评价 共<strong>" + dt_goodsComment.Rows.Count + "</strong>条</span>");
                sb.AppendLine("</div>");
                sb.AppendLine("<div class=\"tabcontain\" id=\"goods_comment\">");
                sb.AppendLine("<ul class=\"comment_list\">");
                foreach (DataRow item in dt_goodsComment.Rows)
                {
                    sb.AppendLine("<li>");
                    // User name, IP and content are HTML-encoded before output; the time prints as
                    // yyyy-MM-dd HH:mm:ss, for example 2000-01-02 03:04:05.
                    sb.AppendLine("<h5>" + HttpUtility.HtmlEncode(item["userName"].ToString()) + " <span>" + Convert.ToDateTime(item["commentTime"]).ToString("yyyy-MM-dd HH:mm:ss") + " / IP：" + HttpUtility.HtmlEncode(item["commentIP"].ToString()) + "</span></h5>");
                    sb.AppendLine("<p>" + HttpUtility.HtmlEncode(item["content"].ToString()) + "</p>");
                    sb.AppendLine("</li>");
                }
                sb.AppendLine("</ul>");
                sb.AppendLine("</div>");
                #endregion

                sb.AppendLine("<span class=\"clear\"></span>");

                #region 我要评价
                sb.AppendLine("<a name=\"comment\"></a>");

                if (xe2.GetAttribute("isBuyComment") == "true")
                {
                    sb.AppendLine("<h3>我要评价：</h3>");
                    sb.AppendLine("<div class=\"tabcontain comment_list\">");
                    //defaultbutton
                    sb.AppendLine("<form id=\"formComment\" action=\"\" defaultbutton=\"btnGoodsComment\" >");
                    // The textarea and contact field carry name attributes; the captcha input
                    // below has only an id.
                    sb.AppendLine("<p><label for=\"txtaContent\">评论内容：</label><textarea id=\"txtaContent\" name=\"content\"></textarea><span id=\"spContent\">*最多可输入200个字符</span></p>");
                    sb.AppendLine("<p><label for=\"txtContact\">联系方式：</label><input id=\"txtContact\" name=\"contact\" type=\"text\" maxlength=\"50\" /><span> 最多可输入50个字符</span></p>");
                    // The captcha image URL carries t=conmment, and a click appends a random a
                    // parameter so the browser fetches a new image instead of a cached one.
                    sb.AppendLine("<label for=\"txtCommentCode\">验证码：</label><input id=\"txtCommentCode\" type=\"text\" maxlength=\"4\" /><img id=\"imgCheckCommentCode\" class=\"imgCode\" src=\"/code.aspx?t=conmment\" alt=\"看不清楚,换一张\" onclick=\"this.src = '/code.aspx?t=conmment&a=' + Math.random();\" /><span id=\"spCommentCode\"></span>");
                    sb.AppendLine("<p><input id=\"btnGoodsComment\" class=\"submit\" type=\"submit\" value=\"确定提交\" /></p>");
                    sb.AppendLine("</form>");
                    sb.AppendLine("</div>");
                }
                #endregion
                // Hidden hdGoods carries the goods id into the page, and this line also closes
                // tab3.
                sb.AppendLine("<input id=\"hdGoods\" type=\"hidden\" value=\"" + id + "\" /></div>");

                #region 选购指南
                // Finds the 帮助中心 article type by name, parent id and zh-CN; its id is the parent
                // for the three visible subtypes read below.
                string parentId = atm.GetArticleTypeByTypeNameAndParentIdAndLanguageVersion("帮助中心", "00000000-0000-0000-0000-000000000000", "zh-CN");
                sb.AppendLine("<div class=\"tab-content\" id=\"tab4\">");
                // Each of tabs 4 to 6 looks up one subtype, 选购指南, 售后服务 or 如何购买, with the
                // visibility argument 1, and shows up to five articles with titles and stored HTML
                // content.
                string articleTypeId = atm.GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow("选购指南", parentId, "zh-CN", 1);
                DataTable dt_article = am.GetAtricleByArticleTypeIdAndTop(articleTypeId, 5);
                foreach (DataRow dr_article in dt_article.Rows)
                {
                    sb.AppendLine("<h3>" + dr_article["articleTilte"] + "</h3>");
                    sb.AppendLine("<div class=\"tabcontain\">" + dr_article["articleContent"].ToString() + "</div>");
                }
                sb.AppendLine("</div>");

                sb.AppendLine("<div class=\"tab-content\" id=\"tab5\">");
                string articleTypeId2 = atm.GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow("售后服务", parentId, "zh-CN", 1);
                DataTable dt_article2 = am.GetAtricleByArticleTypeIdAndTop(articleTypeId2, 5);
                foreach (DataRow dr_article2 in dt_article2.Rows)
                {
                    sb.AppendLine("<h3>" + dr_article2["articleTilte"] + "</h3>");
                    sb.AppendLine("<div class=\"tabcontain\">" + dr_article2["articleContent"].ToString() + "</div>");
                }
                sb.AppendLine("</div>");

                sb.AppendLine("<div class=\"tab-content\" id=\"tab6\">");
                string articleTypeId3 = atm.GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow("如何购买", parentId, "zh-CN", 1);
                DataTable dt_article3 = am.GetAtricleByArticleTypeIdAndTop(articleTypeId3, 5);
                foreach (DataRow dr_article3 in dt_article3.Rows)
                {
                    sb.AppendLine("<h3>" + dr_article3["articleTilte"] + "</h3>");
                    sb.AppendLine("<div class=\"tabcontain\">" + dr_article3["articleContent"].ToString() + "</div>");
                }
                #endregion

                // These tags close tab6, then content-box-content, content-box and main.
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
            }
            catch
            {
            }
            // After an exception the builder holds the tabs written so far.
            return sb;
        }

        /// <summary>
        /// 根据商品所属类别绑定同类最热销
        /// </summary>
        /// <returns></returns>
        protected StringBuilder CategoryTopSellingBind()
        {
            // Side list tied to the current goods: passes its id, flags 1 and 1, a limit of 10 and
            // zh-CN. An empty result returns an empty builder, so no sidebar block appears.
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dt_goods = gm.GetGoodsByGoodsAndIsTopSellingAndIsShelvesAndTopAndLanguageVersion(Convert.ToInt32(Request.QueryString["id"]), 1, 1, 10, "zh-CN");
                if (dt_goods.Rows.Count > 0)
                {
                    sb.AppendLine("<div class=\"sidelist\">");
                    sb.AppendLine("<h6><strong>同类最热销</strong></h6>");
                    sb.AppendLine("<ul>");
                    foreach (DataRow dr in dt_goods.Rows)
                    {
                        sb.AppendLine("<li>");
                        // Links use a relative ?id= query that reloads this page for the other
                        // goods, which runs the cookie and browse tracking in Page_Load again.
                        sb.AppendLine("<a href=\"?id=" + dr["id"] + "\"><img src=\"" + dr["thumbImg"] + "\" alt=\"" + dr["imgAlt"] + "\" /></a>");
                        sb.AppendLine("<p><a href=\"?id=" + dr["id"] + "\" title=\"" + dr["goodsName"] + "\">" + dr["goodsName"] +
                            "</a><em>会员价：<strong>" + string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</strong></em></p>");
                        sb.AppendLine("</li>");
                    }
                    sb.AppendLine("</ul>");
                    sb.AppendLine("<span class=\"clear\"></span>");
                    sb.AppendLine("</div>");
                }
            }
            catch
            {
            }
            // Returns the sidebar markup, or an empty builder on no rows or any exception.
            return sb;
        }

        /// <summary>
        /// 看过此商品的顾客，也看过
        /// </summary>
        /// <returns></returns>
        protected StringBuilder UserBrowseBind()
        {
            // Same layout as CategoryTopSellingBind under the heading 看过此商品的顾客还看过; the manager
            // gets the goods id, shelves flag 1, limit 10 and zh-CN.
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dt_goods = gm.GetUserBrowseGoodsByGoodsAndIsShelvesAndTopAndLanguageVersion(Convert.ToInt32(Request.QueryString["id"]), 1, 10, "zh-CN");
                if (dt_goods.Rows.Count > 0)
                {
                    sb.AppendLine("<div class=\"sidelist\">");
                    sb.AppendLine("<h6>看过此商品的顾客还看过</h6>");
                    sb.AppendLine("<ul>");
                    foreach (DataRow dr in dt_goods.Rows)
                    {
                        sb.AppendLine("<li>");
                        // Image and name link to the same ?id= address; prices use the current
                        // culture's currency format.
                        sb.AppendLine("<a href=\"?id=" + dr["id"] + "\"><img src=\"" + dr["thumbImg"] + "\" alt=\"" + dr["imgAlt"] + "\" /></a>");
                        sb.AppendLine("<p><a href=\"?id=" + dr["id"] + "\" title=\"" + dr["goodsName"] + "\">" + dr["goodsName"] +
                            "</a><em>会员价：<strong>" + string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</strong></em></p>");
                        sb.AppendLine("</li>");
                    }
                    sb.AppendLine("</ul>");
                    sb.AppendLine("<span class=\"clear\"></span>");
                    sb.AppendLine("</div>");
                }
            }
            catch
            {
            }
            // Empty when the query finds no goods or anything throws.
            return sb;
        }

        /// <summary>
        /// 最近浏览商品绑定
        /// </summary>
        /// <returns></returns>
        protected StringBuilder RecentBrowseBoodsBind()
        {
            // Reads the recent_browse_goods cookie that Page_Load maintains and passes its raw
            // value, the comma-separated id list, to the manager with shelves flag 1, a limit of
            // 10 and zh-CN; without the cookie nothing is written.
            StringBuilder sb = new StringBuilder();
            try
            {
                if (System.Web.HttpContext.Current.Request.Cookies["recent_browse_goods"] != null)
                {
                    DataTable dt_goods = gm.GetRecentBrowseGoodsByIsShelvesAndTopAndLanguageVersion(System.Web.HttpContext.Current.Request.Cookies["recent_browse_goods"].Value, 1, 10, "zh-CN");
                    if (dt_goods.Rows.Count > 0)
                    {
                        sb.AppendLine("<div class=\"sidelist\">");
                        sb.AppendLine("<h6>我最近看过</h6>");
                        sb.AppendLine("<ul>");
                        foreach (DataRow dr in dt_goods.Rows)
                        {
                            sb.AppendLine("<li>");
                            sb.AppendLine("<a href=\"?id=" + dr["id"] + "\"><img src=\"" + dr["thumbImg"] + "\" alt=\"" + dr["imgAlt"] + "\" /></a>");
                            // Same item markup as the other two side lists, so the three blocks
                            // share the sidelist styling.
                            sb.AppendLine("<p><a href=\"?id=" + dr["id"] + "\" title=\"" + dr["goodsName"] + "\">" + dr["goodsName"] +
                                "</a><em>会员价：<strong>" + string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</strong></em></p>");
                            sb.AppendLine("</li>");
                        }
                        sb.AppendLine("</ul>");
                        sb.AppendLine("<span class=\"clear\"></span>");
                        sb.AppendLine("</div>");
                    }
                }
            }
            catch
            {
            }
            // Returns the list of recently viewed goods, or an empty builder.
            return sb;
        }
    }
}
