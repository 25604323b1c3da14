/*
 * Builds the HTML for a zh-CN page section as one string, combining database rows fetched through
 * the five manager fields with ad entries read from an XML file. ModuleNavigationBind emits its
 * markup in a fixed order: a new-arrivals block, then a promotion block with tabbed goods and a
 * points-exchange list, then one block per product category that has goods, with a middle banner
 * before the third such block. The XML document is loaded once per call and shared by all
 * sections. The counters iLocation and iTab tie rendered blocks to banner and panel positions. Any
 * exception discards everything built so far and returns an empty builder.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Web.cn.UserControl
{
    /// <summary>
    /// Summary description for module_navigation.ascx
    /// </summary>
    public partial class module_navigation : System.Web.UI.UserControl
    {
        /// <summary>
        /// App-relative virtual path that ModuleNavigationBind maps with Server.MapPath and reloads
        /// on every call, so edits to the XML show on the next render. The file must have a home_ad
        /// root holding new/left, new/right, middle and category_ad nodes.
        /// </summary>
        protected string xmlPath = "/cn/xml/home.xml";
        /// <summary>
        /// The manager instances are created with each control instance and used only inside
        /// ModuleNavigationBind.
        /// </summary>
        protected BLL.CategoryManager cm = new BLL.CategoryManager();
        protected BLL.GoodsManager gm = new BLL.GoodsManager();
        protected BLL.ArticleTypeManager atm = new BLL.ArticleTypeManager();
        protected BLL.ArticleManager am = new BLL.ArticleManager();
        protected BLL.PointsForManager pfm = new BLL.PointsForManager();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Appends markup line by line with AppendLine, concatenating row values and XML attributes
        /// directly into the HTML. The returned builder holds either the whole markup or, after any
        /// exception, nothing.
        /// </summary>
        protected StringBuilder ModuleNavigationBind()
        { 
            StringBuilder ModuleNavigationBind = new StringBuilder();
            try
            {
                System.Xml.XmlDocument XmlDoc = new System.Xml.XmlDocument();
                // Loading first means a missing or malformed file throws before any markup is
                // appended, and the catch turns that into empty output.
                XmlDoc.Load(Server.MapPath(xmlPath));

                ModuleNavigationBind.AppendLine("<div class=\"new_por\">");
                ModuleNavigationBind.AppendLine(" <div class=\"title\">");
                ModuleNavigationBind.AppendLine("<div class=\"pro_menu\">");
                #region 新品上市
                // Navigation type 1 categories form the link row of the first block. Types 2 and 3
                // are queried later for the promotion tabs and the category blocks.
                DataTable dtPro = cm.GetCategoryByNavigationTypeAndLanguageVersionAndIsShow(1, "zh-CN", 1);

                // iprid is 0 only for the first row, so the separator goes between links: rows A,
                // B and C give 'A', ' | B' and ' | C' on three lines. An empty table leaves the
                // menu div empty.
                int iprid = 0;
                foreach (DataRow drpro in dtPro.Rows)
                {
                    ModuleNavigationBind.AppendLine(("") + (iprid == 0 ? "" : " | ") + "<a href=\"/cn/channel.html?cid=" + drpro["id"] + "\">" + drpro["categoryName"] + "</a>");
                    iprid = 1;
                }
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("<p><span class=\"t_name_1\">新品上市</span><span class=\"t_name_2\">NEW</span></p>");
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("<div class=\"info\">");
                ModuleNavigationBind.AppendLine("<div class=\"info_img_link\">");
                // SelectSingleNode returns null when the path is absent, and every child is cast
                // to XmlElement. Both nodes must therefore exist and hold only elements; a text or
                // comment child throws, and the catch blanks the output.
                System.Xml.XmlNodeList pxnLeft = XmlDoc.SelectSingleNode("home_ad/new/left").ChildNodes;
                foreach (System.Xml.XmlNode pxn in pxnLeft)
                {
                    System.Xml.XmlElement xe = (System.Xml.XmlElement)pxn;
                    ModuleNavigationBind.AppendLine(("<a href=\"" + xe.GetAttribute("url") + "\" target=\"_blank\">") + ("<img src=\"" + xe.GetAttribute("src") + "\" alt=\"" + xe.GetAttribute("alt") + "\" />") + ("</a>"));
                }

                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("<div class=\"info_link\">");
                #region 更多资讯
                // The inner call finds the article type named 资讯中心 under the given parent, and its
                // id becomes the parent for the outer lookup of 促销活动. The resulting id selects the
                // articles, with 2 passed as the count.
                string articleTypeId = atm.GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow("促销活动", atm.GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow("资讯中心", "00000000-0000-0000-0000-000000000000", "zh-CN", 1), "zh-CN", 1);
                DataTable dtArticle = am.GetAtricleByArticleTypeIdAndTop(articleTypeId, 2);
                ModuleNavigationBind.AppendLine("<ul>");
                for (int j = 0; j < dtArticle.Rows.Count; j++)
                {
                    DataRow daArticle = dtArticle.Rows[j];
                    // Titles longer than 15 characters are cut to the first 15 plus '...', so a
                    // 20-character title shows 18 characters. The full title stays in the title
                    // attribute, and a title of exactly 15 characters is kept whole.
                    ModuleNavigationBind.AppendLine(("<li><a href=\"/cn/news_center/news_detail.html?id=" + daArticle["id"] + "\" title=\"" + daArticle["articleTilte"] + "\">- ")
                        + (daArticle["articleTilte"].ToString().Length > 15 ? daArticle["articleTilte"].ToString().Substring(0, 15) + "..." : daArticle["articleTilte"]) + "</a></li>");
                }
                #endregion
                ModuleNavigationBind.AppendLine("</ul>");
               
                // The right-hand ad images follow the article list inside the same info_link div
                // and have the same element-only requirement as the left ones.
                System.Xml.XmlNodeList pxnright = XmlDoc.SelectSingleNode("home_ad/new/right").ChildNodes;
                foreach (System.Xml.XmlNode pxn in pxnright)
                {
                    System.Xml.XmlElement xe = (System.Xml.XmlElement)pxn;
                    ModuleNavigationBind.AppendLine(("<a href=\"" + xe.GetAttribute("url") + "\" target=\"_blank\">") + ("<img src=\"" + xe.GetAttribute("src") + "\" alt=\"" + xe.GetAttribute("alt") + "\" />") + ("</a>"));
                }
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("<div class=\"clear\"></div>");
                ModuleNavigationBind.AppendLine("<div class=\"info_list\">");
                ModuleNavigationBind.AppendLine("<ul>");
                DataTable dtNewProduct = gm.GetGoodsByIsNewAndIsShelvesAndTop(1, 1, 7);
                foreach (DataRow dr in dtNewProduct.Rows)
                {
                    ModuleNavigationBind.AppendLine("<li>");
                    // The anchor's name, '#hoverinfo' plus the id, matches the id of the hidden
                    // div appended below for the same row, which pairs each thumbnail with its
                    // detail popup.
                    ModuleNavigationBind.AppendLine(("<a href=\"/cn/goods.html?id=" + dr["id"] + "\" title=\"" + dr["goodsName"] + "\" name=\"#hoverinfo" + dr["id"] + "\" class=\"pro_img\">")
                    + ("<img alt=\"" + dr["imgAlt"] + "\" src=\"" + dr["thumbImg"] + "\" />")
                    + ("</a>"));
                    // Names over 8 characters become the first 8 plus '...'. Prices go through
                    // Convert.ToDecimal and the current culture's currency format, so a DBNull or
                    // non-numeric price throws and empties the whole output.
                    ModuleNavigationBind.AppendLine(("<p title=\"" + dr["goodsName"] + "\"><a href=\"/cn/goods.html?id=" + dr["id"] + "\" title=\"" + dr["goodsName"] + "\">")
                         + ((dr["goodsName"].ToString().Length > 8 ? dr["goodsName"].ToString().Substring(0, 8) + "..." : dr["goodsName"]))
                         + ("</a><span>市场价" + string.Format("{0:C}", Convert.ToDecimal(dr["marketPrice"])) + "</span>")
                         + ("<em>会员价：<strong>" + string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</strong></em></p>"));
                    ModuleNavigationBind.AppendLine("<div id=\"hoverinfo" + dr["id"] + "\" style=\"display: none;\">"
                        + ("<img src=\"" + dr["thumbImg"] + "\" alt=\"" + dr["goodsName"] + "\" />")
                        + ("<p><strong>" + dr["goodsName"] + "</strong> <span>产品编号:" + dr["goodsNo"] + "</span> ")
                        + ("<span>会员价：<em>" + string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</em></span>")
                        + ("<span><del>市场价" + string.Format("{0:C}", Convert.ToDecimal(dr["marketPrice"])) + "</del></span>")
                        + ("</p></div>"));
                    ModuleNavigationBind.AppendLine("</li>");
                }
                ModuleNavigationBind.AppendLine("</ul>");
                ModuleNavigationBind.AppendLine("<div class=\"clear\"></div>");
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("</div>");
                #endregion

                #region 促销专区
                // This one type-2 table drives the three loops below: the link row, the tab list
                // and the goods panels, all in the same row order.
                DataTable dtPromotion = cm.GetCategoryByNavigationTypeAndLanguageVersionAndIsShow(2, "zh-CN", 1);
                ModuleNavigationBind.AppendLine("<div class=\"new_por sales\">");
                ModuleNavigationBind.AppendLine("<div class=\"info\">");
                ModuleNavigationBind.AppendLine("<div class=\"info_img_link\">");
                ModuleNavigationBind.AppendLine("<div class=\"title\">");
                ModuleNavigationBind.AppendLine("<div class=\"pro_menu\">");
                int iSpecial = 0;
                int iLen = 0;

                #region 查询6条栏目信息
                foreach (DataRow dpro in dtPromotion.Rows)
                {
                    // iLen caps the links at the first six rows; later rows are still iterated but
                    // emit nothing.
                    if (iLen < 6)
                    {
                        ModuleNavigationBind.AppendLine((iSpecial == 1 ? " | " : "") + "<a href=\"/cn/promotion_goods_list.html?cid=" + dpro["id"] + "\">" + dpro["categoryName"] + "</a>");
                        iSpecial = 1;
                        iLen++;
                    }
                }
                #endregion

                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("<p><span class=\"t_name_1\">促销专区</span><span class=\"t_name_2\">PROMOTION</span></p>");
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("<div class=\"box_promotion\">");
                ModuleNavigationBind.AppendLine("<div class=\"box_promotion_left\">");
                ModuleNavigationBind.AppendLine("<ul id=\"tabMenu\">");
                // Both counters are reset so the tab list starts without a separator state and
                // gets its own cap of six.
                iSpecial = 0;
                iLen = 0;

                #region 查询6条栏目信息
                foreach (DataRow dpro in dtPromotion.Rows)
                {
                    if (iLen < 6)
                    {
                        // Only the first emitted tab gets the 'selected' class.
                        ModuleNavigationBind.AppendLine("<li " + (iSpecial == 0 ? "class=\"comments selected\"" : "class=\"comments\"") + "><strong>" + dpro["categoryName"] + "促销</strong></li>");
                        iSpecial = 1;
                        iLen++;
                    }
                }
                #endregion

                ModuleNavigationBind.AppendLine("</ul>");
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("<div class=\"boxBody\">");
                // Panels are numbered from 1 in row order, so panel commentsK lines up with the
                // Kth tab, and only comments1 gets class show. This loop has no six-row cap, so
                // with eight promotion categories comments7 and comments8 are emitted with no
                // matching tab.
                int iTab = 1;
                #region 促销产品
                foreach (DataRow drPromotionGoods in dtPromotion.Rows)
                {
                    ModuleNavigationBind.AppendLine("<div id=\"comments" + iTab + "\" " + (iTab == 1 ? "class=\"show\"" : "") + ">");
                    ModuleNavigationBind.AppendLine("<ul class=\"l_two\">");
                    // Runs one goods query per promotion category, so the number of database calls
                    // grows with the category count.
                    DataTable dtPromotionGoods = gm.GetGoodsByCategoryAndIsShelvesAndIsPromoteAndTop(drPromotionGoods["id"].ToString(), 1, 8, 1);
                    foreach (DataRow drp in dtPromotionGoods.Rows)
                    {
                        ModuleNavigationBind.AppendLine("<li>");
                        ModuleNavigationBind.AppendLine(("<a href=\"/cn/goods.html?id=" + drp["id"] + "\" title=\"" + drp["imgAlt"] + "\">")
                            + ("<img style=\"width:122px; height:122px;\" src=\"" + drp["thumbImg"] + "\" alt=\"" + drp["imgAlt"] + "\" />")
                            + ("</a>"));
                        // Uses the same 8-character truncation as the new-arrivals list, but shows
                        // only the sale price.
                        ModuleNavigationBind.AppendLine(("<p align=\"center\"><a href=\"/cn/goods.html?id=" + drp["id"] + "\" title=\"" + drp["goodsName"] + "\">")
                             + ((drp["goodsName"].ToString().Length > 8 ? drp["goodsName"].ToString().Substring(0, 8) + "..." : drp["goodsName"].ToString()))
                             + ("</a><br /><span class=\"red\">促销价" + string.Format("{0:C}", Convert.ToDecimal(drp["salePrice"])) + "</span></p>"));
                        ModuleNavigationBind.AppendLine("</li>");
                    }
                    ModuleNavigationBind.AppendLine("</ul>");
                    ModuleNavigationBind.AppendLine("</div>");
                    iTab++;
                }
                #endregion
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("<div class=\"info_link\">");
                ModuleNavigationBind.AppendLine("<div class=\"title\">");
                ModuleNavigationBind.AppendLine("<p><a class=\"more\" href=\"/cn/points_for_list.html\" title=\"查看更多\">查看更多>>></a><span class=\"t_name_1\">积分兑换</span></p>");
                ModuleNavigationBind.AppendLine("</div>");

                #region 查询9条兑换产品
                ModuleNavigationBind.AppendLine("<div class=\"JDSHleft\">");
                // 9 is passed as the row count. The guard below only skips a loop that would not
                // run anyway, so an empty table still leaves an empty JDSHleft div.
                DataTable dtPointsFor = pfm.GetPointsForByRowsAndLanguageVersion(9, "zh-CN");
                if (dtPointsFor.Rows.Count > 0)
                {
                    for (int i = 0; i < dtPointsFor.Rows.Count; i++)
                    {
                        DataRow drPointsFor = dtPointsFor.Rows[i];
                        // Each item gets a tab div JDSHn and a content div con_JDSH_n, with n = i
                        // + 1, and the tab's mouseover passes n and the total count to
                        // setContentTab. With three rows, JDSH1 has class hover, con_JDSH_1 is
                        // visible, con_JDSH_2 and con_JDSH_3 start hidden, and each tab calls
                        // setContentTab('JDSH', n, 3).
                        ModuleNavigationBind.AppendLine("<div id=\"JDSH" + (i + 1) + "\" onmouseover=\"setContentTab('JDSH'," + (i + 1) + "," + dtPointsFor.Rows.Count + ")\" " + (i == 0 ? "class='hover'" : "") + ">");
                        ModuleNavigationBind.AppendLine("<h3>" + (i + 1) + "</h3>");
                        ModuleNavigationBind.AppendLine("<h4>" + drPointsFor["name"] + "</h4>");
                        ModuleNavigationBind.AppendLine("</div>");
                        ModuleNavigationBind.AppendLine("<div id=\"con_JDSH_" + (i + 1) + "\" class=\"JDSHmenuCon\" " + (i > 0 ? "style='display: none;'" : "") + ">");
                        ModuleNavigationBind.AppendLine("<img src=\"" + drPointsFor["image"] + "\" alt=\"" + drPointsFor["name"] + "\" />"
                                + ("<input style=\"cursor:pointer;\" type=\"button\" value=\"立即交换\" onclick=\"pointsFor('" + drPointsFor["id"] + "','" + drPointsFor["exchangePoints"] + "');\">"));
                        ModuleNavigationBind.AppendLine("<p>所需积分<strong>" + drPointsFor["exchangePoints"] + "</strong></p>");
                        ModuleNavigationBind.AppendLine("</div>");
                    }
                }
                ModuleNavigationBind.AppendLine("</div>");
                #endregion

                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("</div>");
                ModuleNavigationBind.AppendLine("<div class=\"clear\"></div>");
                ModuleNavigationBind.AppendLine("</div>");
                #endregion

                #region 产品类别
                DataTable dtProductMenu = cm.GetCategoryByNavigationTypeAndLanguageVersionAndIsShow(3, "zh-CN", 1);
                // iLocation counts only categories that actually render, meaning those with at
                // least one goods row.
                int iLocation = 0;
                for (int i = 0; i < dtProductMenu.Rows.Count; i++)
                {
                    DataRow drCategory = dtProductMenu.Rows[i];
                    // Categories with no goods are skipped entirely and do not advance iLocation.
                    DataTable dt = gm.GetGoodsByCategoryAndIsShelvesAndTop(drCategory["id"].ToString(), 1, 7);
                    if (dt.Rows.Count > 0)
                    {
                        #region 广告图片
                        // The middle banner goes before the third rendered block. With goods
                        // counts 5, 0, 3 and 4 for rows 0 to 3, blocks render for rows 0, 2 and 3
                        // with iLocation 0, 1 and 2, so the banner precedes row 3's block. Fewer
                        // than three rendered blocks means no banner.
                        if (iLocation == 2)
                        {
                            System.Xml.XmlElement xe = (System.Xml.XmlElement)XmlDoc.SelectSingleNode("home_ad/middle");
                            ModuleNavigationBind.AppendLine(("<div class=\"banner_02\"><a href=\"" + xe.GetAttribute("url") + "\"><img src=\"" + xe.GetAttribute("src") + "\" alt=\"" + xe.GetAttribute("alt") + "\" /></a></div>"));
                        }
                        #endregion

                        #region 产品
                        ModuleNavigationBind.AppendLine("<div class=\"new_por\">");
                        ModuleNavigationBind.AppendLine("<div class=\"title\">");
                        // This link is relative and keyed by categoryIdentity, while the goods
                        // links use absolute /cn/ paths and the id column.
                        ModuleNavigationBind.AppendLine("<div class=\"pro_menu\"><a href=\"goods_list.html?cid=" + drCategory["categoryIdentity"] + "\" title=\"查看更多\">查看更多>>></a></div>");
                        ModuleNavigationBind.AppendLine("<p><span class=\"t_name_1\">" + drCategory["categoryName"] + "</span></p>");
                        ModuleNavigationBind.AppendLine("</div>");
                        ModuleNavigationBind.AppendLine("<div class=\"info\">");

                        // The ad is picked by the row index i, which counts skipped categories,
                        // not by iLocation: in the example above, row 3 uses the fourth
                        // category_ad child. An index past the last child yields null, the cast
                        // stays null, GetAttribute throws, and the output is emptied.
                        System.Xml.XmlElement xe1 = (System.Xml.XmlElement)XmlDoc.SelectSingleNode("home_ad/category_ad").ChildNodes[i];
                        ModuleNavigationBind.AppendLine(("<a href=\"" + xe1.GetAttribute("url") + "\" class=\"banner_01\"><img src=\"" + xe1.GetAttribute("src") + "\" alt=\"" + xe1.GetAttribute("alt") + "\" /></a>"));
                        ModuleNavigationBind.AppendLine("<div class=\"info_list\">");
                        ModuleNavigationBind.AppendLine("<ul>");

                        foreach (DataRow dr in dt.Rows)
                        {
                            ModuleNavigationBind.AppendLine("<li>");
                            // Unlike the new-arrivals list, these anchors carry no title
                            // attribute. They use the same hoverinfo pairing with the hidden div
                            // below.
                            ModuleNavigationBind.AppendLine(("<a href=\"/cn/goods.html?id=" + dr["id"] + "\" name=\"#hoverinfo" + dr["id"] + "\" class=\"pro_img\">")
                                + ("<img alt=\"" + dr["imgAlt"] + "\" src=\"" + dr["thumbImg"] + "\" />")
                                + "</a>");
                            ModuleNavigationBind.AppendLine(("<p><a href=\"/cn/goods.html?id=" + dr["id"] + "\">") + ((dr["goodsName"].ToString().Length > 8 ? dr["goodsName"].ToString().Substring(0, 8) + "..." : dr["goodsName"]))
                                + ("</a><span>市场价" + string.Format("{0:C}", Convert.ToDecimal(dr["marketPrice"])) + "</span>")
                                + ("<em>会员价：<strong>" + string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</strong></em></p>"));
                            ModuleNavigationBind.AppendLine("<div id=\"hoverinfo" + dr["id"] + "\" style=\"display: none;\">"
                                + ("<img src=\"" + dr["thumbImg"] + "\" alt=\"" + dr["goodsName"] + "\" />")
                                + ("<p><strong>" + dr["goodsName"] + "</strong> <span>产品编号:" + dr["goodsNo"] + "</span> ")
                                + ("<span>会员价：<em>" + string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</em></span>")
                                + ("<span><del>市场价" + string.Format("{0:C}", Convert.ToDecimal(dr["marketPrice"])) + "</del></span>")
                                + ("</p></div>"));
                            ModuleNavigationBind.AppendLine("</li>");
                        }

                        ModuleNavigationBind.AppendLine("</ul>");
                        ModuleNavigationBind.AppendLine("<div class=\"clear\"></div>");
                        ModuleNavigationBind.AppendLine("</div>");
                        ModuleNavigationBind.AppendLine("</div>");
                        ModuleNavigationBind.AppendLine("</div>");

                        #endregion
                        iLocation++;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Clearing the length discards partly built markup, so callers get either complete
                // HTML or an empty string, never a truncated section. The error goes only to trace
                // listeners.
                ModuleNavigationBind.Length = 0;
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
            // The builder itself is returned, and converting it with ToString is left to the
            // caller.
            return ModuleNavigationBind;
        }
    }
}
