/*
 * Builds the HTML fragments of a logged-in shopper's order confirmation page: postscript box,
 * saved addresses, province selector, delivery options with computed freight, cart rows, cart
 * totals with promotions, and payment choices. Each Bind method returns its fragment as a
 * StringBuilder. Each also catches every exception and returns whatever it had appended so far, so
 * a failure yields empty or partial markup rather than an error page. The methods that need the
 * shopper read the Models.User from Session["user"] and query the BLL manager fields, which are
 * created once per page instance and shared across the methods. Two site-relative XML files,
 * mapped through Server.MapPath, configure the postscript box and the active payment provider,
 * while Page_Load sends visitors without a session user to the login page.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Xml;

using Models;
using BLL;
using Web.Old_App_Code;

namespace Web.cn
{
    public class order_info : System.Web.UI.Page
    {
        protected UserControl.header Header1;
        protected UserControl.footer Footer1;
        /// <summary>
        /// Site-relative path of the XML whose postscript/set element supplies the cols, rows and
        /// initial text of the postscript textarea; PostscriptBind maps it to a disk path with
        /// Server.MapPath before loading.
        /// </summary>
        protected string postscriptXmlPath = "/cn/xml/order_postscript.xml";
        /// <summary>
        /// Site-relative path of the XML whose root element paymentMethod lists payment providers;
        /// PaymentBind renders the entry marked checked="true".
        /// </summary>
        protected string xmlPath = "/cn/xml/payment.xml";
        //全局类区
        protected BLL.UserAddressManager uam = new UserAddressManager();
        /// <summary>
        /// Region lookups; ProvincesBind asks it for the top-level regions (parent 0) of the zh-CN
        /// language version.
        /// </summary>
        protected BLL.RegionManager rm = new RegionManager();
        /// <summary>
        /// Cart access keyed by the user id as a string; DeliveryWayBind, ShoppingCartBind and
        /// ShoppingCartTotalBind each query the cart on their own, so each sees the rows current at
        /// its own call.
        /// </summary>
        protected BLL.ShoppingCartManager scm = new ShoppingCartManager();
        protected BLL.GoodsEntitysSpecificationsManager gesm = new GoodsEntitysSpecificationsManager();
        /// <summary>
        /// Freight ways per freight template; DeliveryWayBind calls it once per non-free cart row
        /// in its first pass and again once per candidate delivery way and non-free cart row in its
        /// second, so work grows with cart size times delivery ways.
        /// </summary>
        protected BLL.FreightWayManager fwm = new FreightWayManager();
        protected BLL.GoodGalleryManager ggm = new GoodGalleryManager();
        /// <summary>
        /// Promotion rows for a language version; ShoppingCartTotalBind matches them against the
        /// cart's eligible amounts.
        /// </summary>
        protected BLL.GoodsPromotionManager gpm = new GoodsPromotionManager();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the presence of the session user is checked. The return URL is the current path
            // and query with every "aspx" turned into "html", e.g. /cn/order_info.aspx?a=1 is
            // passed as ru=/cn/order_info.html?a=1. Response.Redirect with one argument ends the
            // response, so nothing else on the page runs for such visitors.
            if (HttpContext.Current.Session["user"] == null)//判断用户是否登陆
            {
                //跳转页面登陆页面
                Response.Redirect("web_login.html?ru=" + HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
            }
        }

        /// <summary>
        /// 附言读取
        /// </summary>
        /// <returns></returns>
        protected StringBuilder PostscriptBind()
        {
            // Builds a heading plus a textarea with id txtaPostscript and an empty spPostscript
            // span. A missing file throws at Load and yields an empty builder; a missing
            // postscript/set node makes xe null, which throws only at the attribute reads after
            // the heading was appended, so the result is the heading alone.
            StringBuilder sb = new StringBuilder();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath(this.postscriptXmlPath));
                XmlElement xe = doc.SelectSingleNode("postscript/set") as XmlElement;
                sb.AppendLine("<h6>附言：</h6>");
                // The cols, rows and value attributes are copied in as they stand; an absent
                // attribute gives an empty string from GetAttribute, so the textarea then has
                // empty cols or rows, or no initial text.
                sb.AppendLine("<p><textarea id=\"txtaPostscript\" cols=\"" + xe.GetAttribute("cols") + "\" rows=\"" + xe.GetAttribute("rows") + "\">" + xe.GetAttribute("value") + "</textarea><span id=\"spPostscript\"></span></p>");
            }
            catch
            {
            }
            return sb;
        }

        /// <summary>
        /// 地址读取
        /// </summary>
        /// <returns></returns>
        protected StringBuilder UserAddressBind()
        {
            // Lists every saved address of the session user as one table row with a radio button
            // named userAddress whose value is the address id; the row whose isDefault is 1 starts
            // checked. Output is empty when no user is in session, and an empty address list still
            // yields an empty table element.
            StringBuilder sb = new StringBuilder();
            try
            {
                if (Session["user"] != null)
                {
                    sb.AppendLine("<table class=\"firsttable\">");
                    DataTable dt = uam.GetUserAddressByUser((Session["user"] as Models.User).Id);
                    foreach (DataRow dr in dt.Rows)
                    {
                        sb.AppendLine("<tr>");
                        // The onclick passes the first comma-separated part of region to
                        // isDisplayUserAddress. It is JavaScript-string encoded and then attribute
                        // encoded because it sits in a quoted script string inside an HTML
                        // attribute. For region "A,B" the call receives 'A'; a region without a
                        // comma is passed whole, since Split then returns a single element.
                        sb.AppendLine("<td><input type=\"radio\" name=\"userAddress\" value=\"" + HttpUtility.HtmlAttributeEncode(Convert.ToString(dr["id"])) + "\" onclick=\"isDisplayUserAddress('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Convert.ToString(dr["region"].ToString().Split(',').GetValue(0)))) + "');\" " + (Convert.ToInt32(dr["isDefault"]) == 1 ? "checked='checked'" : "") + " />" + HttpUtility.HtmlEncode(Convert.ToString(dr["consignee"])) + "</td>");
                        // Shows the region's first and second comma parts, then the street
                        // address. For region "A,B" and address "C" the cell reads "A B C"; for
                        // region "A" it reads "A  C" with an empty second part; a third part, as
                        // in "A,B,X", is not shown.
                        sb.AppendLine("<td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["region"].ToString().IndexOf(",") == -1 ? dr["region"].ToString() : dr["region"].ToString().Split(',').GetValue(0))) + " " + HttpUtility.HtmlEncode(Convert.ToString(dr["region"].ToString().IndexOf(",") == -1 ? "" : dr["region"].ToString().Split(',').GetValue(1))) + " " + HttpUtility.HtmlEncode(Convert.ToString(dr["address"])) + "</td>");
                        sb.AppendLine("<td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["zipcode"])) + "</td>");
                        sb.AppendLine("<td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["mobile"])) + "</td>");
                        sb.AppendLine("<td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["telephone"])) + "</td>");
                        sb.AppendLine("</tr>");
                    }
                    sb.AppendLine("</table>");
                }
            }
            catch
            {
            }
            return sb;
        }

        /// <summary>
        /// 省市地区读取
        /// </summary>
        /// <returns></returns>
        protected StringBuilder ProvincesBind()
        {
            // Builds the province drop-down selectProvinces from the top-level regions of the
            // zh-CN version. The first option, value 0, is the preselected prompt, so a submitted
            // 0 means no province was chosen. spanCity is emitted empty and spProvinces holds an
            // asterisk.
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.AppendLine("<p><label for=\"selectProvinces\">省份/直辖市：</label>");
                sb.AppendLine("<select id=\"selectProvinces\">");
                sb.AppendLine("<option value=\"0\" selected=\"selected\">请选择...</option>");
                DataTable dtProvinces = rm.GetRegionByParentRegionAndLanguageVersion(0, "zh-CN");
                foreach (DataRow dr in dtProvinces.Rows)
                {
                    // Each option's value is the region id and its label the regionName.
                    sb.AppendLine("<option value=\"" + dr["id"] + "\">" + dr["regionName"] + "</option>");
                }
                sb.AppendLine("</select><span id=\"spanCity\" style=\"color: #000000;\"></span><span id=\"spProvinces\">*</span></p>");
            }
            catch
            { 
            }
            return sb;
        }

        /// <summary>
        /// 配送方式读取
        /// </summary>
        /// <returns></returns>
        protected StringBuilder DeliveryWayBind()
        {
            // Offers the shopper's delivery ways with a freight price for each. It first takes the
            // region code of the default address, or else of the first address. Across cart items
            // that do not ship free, it then finds the freight template whose applicable way has
            // the highest default freight. Each way of that template is priced against the whole
            // cart and listed only if its price is non-zero, while a template with no ways gives a
            // single zero-cost option where the seller pays. Output is empty when no user is in
            // session.
            StringBuilder sb = new StringBuilder();
            try
            {
                if (Session["user"] != null)
                {
                    sb.AppendLine("<h6>配送方式：</h6>");
                    sb.AppendLine("<table class=\"secondtable\">");
                    //读取购物车内的商品
                    DataTable dtShoppingCart = scm.GetShoppingCartByUser((Session["user"] as Models.User).Id.ToString());
                    //商品的总数量
                    int goodsAmount = 0;
                    decimal freight = 0;
                    //运费模板
                    int freightTemplate = 0;
                    // Stays empty when the user has no saved address; the region comparisons below
                    // are then made against an empty string.
                    string userAddress = "";
                    //获得用户默认地址
                    DataTable dt = uam.GetDefaultUserAddressByUser((Session["user"] as Models.User).Id);
                    // Takes the first comma part of the default address's region, e.g. "A" from
                    // "A,B"; this is the value looked up in each freight row's comma-separated
                    // region list.
                    if (dt.Rows.Count > 0)
                    {
                        userAddress = dt.Rows[0]["region"].ToString().Split(',').GetValue(0).ToString();
                    }
                    else
                    {
                        //查询用户全部地址
                        DataTable dtUserAddress = uam.GetUserAddressByUser((Session["user"] as Models.User).Id);
                        //取出第一个地址
                        if (dtUserAddress.Rows.Count > 0)
                        {
                            userAddress = dtUserAddress.Rows[0]["region"].ToString().Split(',').GetValue(0).ToString();
                        }
                    }
                    // First pass. Only rows with isFromFreight 0 are considered. For each one, the
                    // rows of the item's template that list the user's region, then the rows whose
                    // region is exactly "0" (the fallback the comment calls visitor region), may
                    // raise the running maximum of defaultFreight, and the template that set the
                    // maximum wins. The comparison is strict, so on a tie the earlier item keeps
                    // its template, and if every default freight is 0, freightTemplate stays 0.
                    foreach (DataRow dr in dtShoppingCart.Rows)
                    {
                        goodsAmount += Convert.ToInt32(dr["amount"]);
                        //判断商品是否免运费
                        if (Convert.ToInt32(dr["isFromFreight"]) == 0)
                        {
                            //查询商品的运费
                            DataTable dtFreight = fwm.GetFreightWayByFreightTemplate(Convert.ToInt32(dr["freightTemplate"]));
                            System.Collections.ArrayList freightWay = new System.Collections.ArrayList();
                            foreach (DataRow drFreight in dtFreight.Rows)
                            {
                                // ArrayList.Adapter wraps the split array so Contains does an
                                // exact, case-sensitive match of whole entries: region "A,B"
                                // matches user region "A", but region "AB" does not.
                                ArrayList list = ArrayList.Adapter(drFreight["region"].ToString().Split(','));
                                if (list.Contains(userAddress) && freightWay.Contains(drFreight["deliveryWayId"].ToString()) == false)
                                {
                                    //获得最大的运费和免费的运费模板
                                    if (Convert.ToDecimal(drFreight["defaultFreight"]) > freight)
                                    {
                                        freight = Convert.ToDecimal(drFreight["defaultFreight"]);
                                        freightTemplate = Convert.ToInt32(dr["freightTemplate"]);
                                    }
                                }
                            }
                            //访客地区
                            foreach (DataRow drFreight in dtFreight.Rows)
                            {
                                // A region of exactly "0" applies whatever the user's region is,
                                // so an item whose template has such a row can set the maximum
                                // even when no region-specific row matched.
                                if (drFreight["region"].ToString() == "0" && freightWay.Contains(drFreight["deliveryWayId"].ToString()) == false)
                                {
                                    if (Convert.ToDecimal(drFreight["defaultFreight"]) > freight)
                                    {
                                        freight = Convert.ToDecimal(drFreight["defaultFreight"]);
                                        freightTemplate = Convert.ToInt32(dr["freightTemplate"]);
                                    }
                                }
                            }
                        }
                    }
                    // Every row of the winning template becomes a candidate delivery option, and
                    // the whole cart is priced once per candidate below.
                    DataTable dtWay = fwm.GetFreightWayByFreightTemplate(freightTemplate);
                    // Delivery way ids already listed. A template may hold several rows for the
                    // same deliveryWayId, and once one of them has produced a non-zero price, the
                    // later ones sum to zero and are not shown.
                    ArrayList freightWayList = new ArrayList();
                    //取出每种配送方式
                    if (dtWay.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtWay.Rows)
                        {
                            // Turns true once an item of the candidate's own template has been
                            // charged the starting price, so later items of that template pay only
                            // increasedFreight per unit.
                            bool mark = false;
                            decimal freightSum = 0;
                            // Holds the geid values of cart items already charged for this
                            // candidate, so each goods entity is charged once, even if several
                            // freight rows match it or the cart holds two rows with the same geid.
                            ArrayList defaultFreight = new ArrayList();
                            foreach (DataRow drShoppingCart in dtShoppingCart.Rows)
                            {
                                //判断是否免运费
                                if (Convert.ToInt32(drShoppingCart["isFromFreight"]) == 0)
                                {
                                    DataTable dtFreight = fwm.GetFreightWayByFreightTemplate(Convert.ToInt32(drShoppingCart["freightTemplate"]));
                                    foreach (DataRow drFreight in dtFreight.Rows)
                                    {
                                        //找出相同的配送方式
                                        if (Convert.ToInt32(drFreight["deliveryWayId"]) == Convert.ToInt32(dr["deliveryWayId"]))
                                        {
                                            ArrayList list = ArrayList.Adapter(drFreight["region"].ToString().Split(','));
                                            // Only rows of the item's own template with the
                                            // candidate's deliveryWayId are priced. Example: a
                                            // candidate from template T with defaultFreight 10 and
                                            // increasedFreight 2. Item A of template T, amount 3,
                                            // costs 10 + 2×2 = 14. Item B of template U, whose row
                                            // for that way has increasedFreight 3, amount 2, costs
                                            // 3×2 = 6. The option then shows 20.
                                            if (list.Contains(userAddress) && freightWayList.Contains(dr["deliveryWayId"].ToString()) == false && defaultFreight.Contains(Convert.ToInt32(drShoppingCart["geid"])) == false)
                                            {
                                                //配送方式与购物车内的配送方式相同时
                                                if (Convert.ToInt32(drFreight["freightTemplateId"]) == Convert.ToInt32(dr["freightTemplateId"]))
                                                {
                                                    //不是第一次计算运费时
                                                    if (mark)
                                                        freightSum += (Convert.ToDecimal(drFreight["increasedFreight"]) * Convert.ToInt32(drShoppingCart["amount"]));
                                                    else
                                                    {
                                                        //是第一次计算运费时
                                                        freightSum += (Convert.ToDecimal(drFreight["defaultFreight"]) + (Convert.ToDecimal(drFreight["increasedFreight"]) * (Convert.ToInt32(drShoppingCart["amount"]) - 1)));
                                                        // Only the first same-template item pays the
                                                        // starting price; in the example above, a second
                                                        // item of template T with amount 1 would add just 2.
                                                        mark = true;
                                                    }
                                                }
                                                else
                                                {
                                                    //第二种配送方式时，按照每种配送方式配置默认起步价和默认价格计算
                                                    freightSum += Convert.ToDecimal(drFreight["increasedFreight"]) * Convert.ToInt32(drShoppingCart["amount"]);
                                                }
                                                // Recording the geid here makes the fallback check
                                                // below skip this item for the same row and for
                                                // every later row, so whichever matching row comes
                                                // first in the item's template table decides the
                                                // item's charge.
                                                defaultFreight.Add(Convert.ToInt32(drShoppingCart["geid"]));
                                            }
                                            //访客地区
                                            if (drFreight["region"].ToString() == "0" && freightWayList.Contains(dr["deliveryWayId"].ToString()) == false && defaultFreight.Contains(Convert.ToInt32(drShoppingCart["geid"])) == false)
                                            {
                                                //配送方式与购物车内的配送方式相同时
                                                if (Convert.ToInt32(drFreight["freightTemplateId"]) == Convert.ToInt32(dr["freightTemplateId"]))
                                                {
                                                    //不是第一次计算运费时
                                                    if (mark)
                                                        freightSum += (Convert.ToDecimal(drFreight["increasedFreight"]) * Convert.ToInt32(drShoppingCart["amount"]));
                                                    else
                                                    {
                                                        //是第一次计算运费时
                                                        freightSum += (Convert.ToDecimal(drFreight["defaultFreight"]) + (Convert.ToDecimal(drFreight["increasedFreight"]) * (Convert.ToInt32(drShoppingCart["amount"]) - 1)));
                                                        mark = true;
                                                    }
                                                }
                                                else
                                                {
                                                    //第二种配送方式时，按照每种配送方式配置默认起步价和默认价格计算
                                                    freightSum += Convert.ToDecimal(drFreight["increasedFreight"]) * Convert.ToInt32(drShoppingCart["amount"]);
                                                }
                                                // Same pricing as the region-specific branch, for
                                                // rows whose region is exactly "0". If such a row
                                                // comes before the region-specific one in the table,
                                                // the item is charged at this row's rates.
                                                defaultFreight.Add(Convert.ToInt32(drShoppingCart["geid"]));
                                            }
                                        }
                                    }

                                }
                            }
                            // A zero sum hides the option entirely, as when every item ships free,
                            // no row of any item matched this way and region, or the matched rates
                            // are zero. If every candidate sums to zero, the table has no rows.
                            if (freightSum != 0)
                            {
                                freightWayList.Add(dr["deliveryWayId"].ToString());
                                sb.AppendLine("<tr>");
                                // The radio value is the deliveryWay column and the price joined
                                // by a comma, and the click passes the price to changeDeliveryWay.
                                // Here freightSum is written in the server's current culture
                                // format, while the next cell formats it as currency with {0:C}.
                                sb.AppendLine("<td class=\"firsttd\"><input type=\"radio\" name=\"deliveryWay\" onclick=\"changeDeliveryWay('" + freightSum + "');\" value=\"" + dr["deliveryWay"] + "," + freightSum + "\" />" + dr["deliveryWay"] + "</td>");
                                sb.AppendLine("<td><strong>+ " + String.Format("{0:C}", freightSum) + "</strong></td>");
                                sb.AppendLine("</tr>");
                            }

                        }

                    }
                    else
                    {
                        // Reached when the winning template (0 if no item set one) has no freight
                        // rows; the single option carries price 0 and value "0,0".
                        sb.AppendLine("<tr>");
                        sb.AppendLine("<td class=\"firsttd\"><input type=\"radio\" name=\"deliveryWay\" onclick=\"changeDeliveryWay('0');\" value=\"0,0\" />卖家承担运费 </td>");
                        sb.AppendLine("<td><strong>+ 0.00</strong></td>");
                        sb.AppendLine("</tr>");
                    }
                    sb.AppendLine("</table>");
                }
            }
            catch
            {
            }
            return sb;
        }

        /// <summary>
        /// 购物车读取
        /// </summary>
        /// <returns></returns>
        protected StringBuilder ShoppingCartBind()
        {
            // Emits one table row per cart line, without an enclosing table element. Each row
            // holds the article number and the first gallery thumbnail, both linking to the goods
            // page, then the name with its specification pairs, five promotion-participation
            // markers, the sale price, the quantity and the line total. An empty cart yields one
            // row spanning 7 columns with a notice, and no session user yields nothing.
            StringBuilder sb = new StringBuilder();
            try
            {
                if (Session["user"] != null)
                {
                    DataTable dt = scm.GetShoppingCartByUser((Session["user"] as Models.User).Id.ToString());
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            sb.AppendLine("<tr>");
                            sb.AppendLine("<td><a href=\"/cn/goods.html?id=" + dr["gId"] + "\" target=\"_blank\">" + dr["goodsArtno"] + "</a></td>");//ID
                            DataTable dtGallery = ggm.GetGoodGalleryByGoods(Convert.ToInt32(dr["gid"]));
                            // Only the first gallery row is used; with no gallery rows the image
                            // gets an empty src and alt.
                            sb.AppendLine("<td><a href=\"/cn/goods.html?id=" + dr["gId"] + "\" target=\"_blank\"><img class=\"proimg\" src=\"" + (dtGallery.Rows.Count > 0 ? dtGallery.Rows[0]["thumbImg"] : "") + "\" alt=\"" + (dtGallery.Rows.Count > 0 ? dtGallery.Rows[0]["imgAlt"] : "") + "\" /></a></td>");//商品图片
                            sb.AppendLine("<td><a href=\"/cn/goods.html?id=" + dr["gId"] + "\" target=\"_blank\">" + dr["goodsName"] + "</a>");
                            DataTable gesTable = gesm.FrontDeskGetGoodsEntitysSpecificationsByGoodsEntitys(Convert.ToInt32(dr["geid"]));//显示规格
                            for (int i = 0; i < gesTable.Rows.Count; i++)
                            {
                                // Specification pairs are written as name：value and separated by
                                // two non-breaking spaces, so two pairs give
                                // "Color：Red&nbsp;&nbsp;Size：M".
                                sb.Append((i > 0 ? "&nbsp;&nbsp;" : "") + gesTable.Rows[i]["specificationsName"] + "：" + gesTable.Rows[i]["specificationsValueName"]);

                            }
                            sb.AppendLine("<hr class=\"hr\"/>");
                            // Each of the five markers shows seled.jpg when its flag is 1 and
                            // seledb.jpg otherwise, under the image folder returned by
                            // TemplateCssLoad. These are the same five flags that
                            // ShoppingCartTotalBind uses to split amounts.
                            sb.AppendLine("<img class=\"promotion\" " + (Convert.ToInt32(dr["isOrderFromFreight"]) == 1 ? "src=\"" + (new TemplateLoad()).TemplateCssLoad() + "images/seled.jpg\" alt=\"参与\"" : "src=\"" + (new TemplateLoad()).TemplateCssLoad() + "images/seledb.jpg\" alt=\"不参与\"") + "\" alt=\"参与\"/>&nbsp;满额免运费&nbsp;");
                            sb.AppendLine("<img class=\"promotion\" " + (Convert.ToInt32(dr["isDiscount"]) == 1 ? "src=\"" + (new TemplateLoad()).TemplateCssLoad() + "images/seled.jpg\" alt=\"参与\"" : "src=\"" + (new TemplateLoad()).TemplateCssLoad() + "images/seledb.jpg\" alt=\"不参与\"") + "\" alt=\"参与\"/>&nbsp;满额打折&nbsp;");
                            sb.AppendLine("<img class=\"promotion\" " + (Convert.ToInt32(dr["isTotalReduce"]) == 1 ? "src=\"" + (new TemplateLoad()).TemplateCssLoad() + "images/seled.jpg\" alt=\"参与\"" : "src=\"" + (new TemplateLoad()).TemplateCssLoad() + "images/seledb.jpg\" alt=\"不参与\"") + "\" alt=\"参与\"/>&nbsp;满额减少&nbsp;");
                            sb.AppendLine("<img class=\"promotion\" " + (Convert.ToInt32(dr["isGifts"]) == 1 ? "src=\"" + (new TemplateLoad()).TemplateCssLoad() + "images/seled.jpg\" alt=\"参与\"" : "src=\"" + (new TemplateLoad()).TemplateCssLoad() + "images/seledb.jpg\" alt=\"不参与\"") + "\" alt=\"参与\"/>&nbsp;满额赠送礼品&nbsp;");
                            sb.AppendLine("<img class=\"promotion\" " + (Convert.ToInt32(dr["isSendIntegral"]) == 1 ? "src=\"" + (new TemplateLoad()).TemplateCssLoad() + "images/seled.jpg\" alt=\"参与\"" : "src=\"" + (new TemplateLoad()).TemplateCssLoad() + "images/seledb.jpg\" alt=\"不参与\"") + "\" alt=\"参与\"/>&nbsp;满额赠送积分");
                            sb.Append("</td>");
                            // Prices use {0:C}, so the currency symbol and separators follow the
                            // server thread's current culture.
                            sb.AppendLine("<td>" + String.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</td>");
                            sb.AppendLine("<td> " + dr["amount"] + " </td>");
                            sb.AppendLine("<td>" + String.Format("{0:C}", Convert.ToDecimal(dr["total"])) + "</td>");
                            sb.AppendLine("</tr>");
                        }
                    }
                    else
                    {
                        sb.AppendLine("<tr>");
                        sb.AppendLine("<td colspan=\"7\" style=\"text-align: center; color: #ff0000;\">购物车目前没有加入任何商品</td>");
                        sb.AppendLine("</tr>");
                    }
                }
            }
            catch
            {
            }
            return sb;
        }

        /// <summary>
        /// 购物车统计表
        /// </summary>
        /// <returns></returns>
        protected StringBuilder ShoppingCartTotalBind()
        {
            // Totals the cart and applies promotions. For each of the five promotion flags, each
            // row's total goes to an eligible or an ineligible amount. Promotions that are active
            // then add titles to the notice and may set the free-shipping flag, a discount, a
            // fixed reduction and bonus points. The payable goods amount is the sum of all line
            // totals minus the reduction and the discount. Freight is shown as zero here, and
            // hidden inputs expose the goods amount and the free-shipping flag.
            StringBuilder sb = new StringBuilder();
            try
            {
                if (Session["user"] != null)
                {
                    //定义声明初始变量
                    #region
                    //总积分
                    int giveIntegral = 0;
                    //商品总量
                    int sum = 0;
                    //可以参加免运费的金额
                    decimal isGoodsFreight = 0;
                    //不参加免运费的金额
                    decimal isNotGoodsFreight = 0;
                    //可以参加满额打折的金额
                    decimal isGoodsDiscount = 0;
                    //不可以参加满额打折的金额
                    decimal isNotGoodsDiscount = 0;
                    //可以参加满额减少的金额
                    decimal isGoodsTotalReduce = 0;
                    //不可以参加满额减少的金额
                    decimal isNotGoodsTotalReduce = 0;
                    //可以参加赠送礼品的金额
                    decimal isGoodsGift = 0;
                    //不可以参加赠送礼品的金额
                    decimal isNotGoodsGift = 0;
                    //可以参加赠送积分的金额
                    decimal isSendIntegral = 0;
                    //不可以参加赠送积分的金额
                    decimal isNotSendIntegral = 0;
                    //可积分金额
                    decimal isGoodsIntegral = 0;
                    //优惠金额
                    decimal discount = 0;
                    //减少的金额
                    decimal promotionTotalReduce = 0;
                    //促销活动提醒
                    string str = "";
                    //声明开通免运费
                    string isOrderFromFreight = "false";
                    #endregion
                    //取出购物车中的商品
                    DataTable dt = scm.GetShoppingCartByUser((Session["user"] as Models.User).Id.ToString());
                    foreach (DataRow dr in dt.Rows)
                    {
                        //统计可参加免运费的金额和不可参加免运费的金额
                        if (Convert.ToInt32(dr["isOrderFromFreight"]) == 1)
                        {
                            isGoodsFreight += Convert.ToDecimal(dr["total"]);
                        }
                        else
                        {
                            isNotGoodsFreight += Convert.ToDecimal(dr["total"]);
                        }
                        //统计可参加满额打折的金额和不可参加满额打折的金额
                        if (Convert.ToInt32(dr["isDiscount"]) == 1)
                        {
                            isGoodsDiscount += Convert.ToDecimal(dr["total"]);
                        }
                        else
                        {
                            isNotGoodsDiscount += Convert.ToDecimal(dr["total"]);
                        }
                        //统计可参加满额减少的金额和不可参加满额减少的金额
                        if (Convert.ToInt32(dr["isTotalReduce"]) == 1)
                        {
                            isGoodsTotalReduce += Convert.ToDecimal(dr["total"]);
                        }
                        else
                        {
                            isNotGoodsTotalReduce += Convert.ToDecimal(dr["total"]);
                        }
                        //统计可参加赠送礼品的金额和不可参加赠送礼品的金额
                        if (Convert.ToInt32(dr["isGifts"]) == 1)
                        {
                            isGoodsGift += Convert.ToDecimal(dr["total"]);
                        }
                        else
                        {
                            isNotGoodsGift += Convert.ToDecimal(dr["total"]);
                        }
                        //统计可参加赠送积分的金额和不可参加赠送积分的金额
                        if (Convert.ToInt32(dr["isSendIntegral"]) == 1)
                        {
                            isSendIntegral += Convert.ToDecimal(dr["total"]);
                        }
                        else
                        {
                            // Points: an item not flagged isSendIntegral always contributes
                            // giveIntegral × amount, while a flagged item's points count only
                            // through a type 5 promotion with isOverlap 1 below.
                            giveIntegral += Convert.ToInt32(dr["giveIntegral"]) * Convert.ToInt32(dr["amount"]);
                            isNotSendIntegral += Convert.ToDecimal(dr["total"]);
                        }
                        sum += Convert.ToInt32(dr["amount"]);
                        // Collects every line total regardless of flags; it becomes the payable
                        // goods amount once the reduction and discount are subtracted.
                        isGoodsIntegral += Convert.ToDecimal(dr["total"]);
                    }

                    //计算可参加的促销活动
                    DataTable dtPromotion = gpm.GetGoodsPromotionByLanguageVersion("zh-CN");
                    // Each promotion is checked against its own eligible amount and must be active
                    // now, with startTime and endTime both inclusive against the server's local
                    // clock. Type 1 needs only the floor. Types 2 to 5 need floorAmount ≤ amount <
                    // limitAmount, so with floor 100 and limit 500, an amount of 100 qualifies and
                    // 500 does not. Rows of any other type are ignored.
                    foreach (DataRow dr in dtPromotion.Rows)
                    {
                        //判断是否为免运费的活动
                        if (Convert.ToInt32(dr["promotionType"]) == 1)
                        {
                            //判断是否满足下限和促销时间
                            if (isGoodsFreight >= Convert.ToDecimal(dr["floorAmount"])
                                && DateTime.Now >= Convert.ToDateTime(dr["startTime"])
                                && DateTime.Now <= Convert.ToDateTime(dr["endTime"]))
                            {
                                // Free shipping only sets the flag written to hdFromFreight and
                                // adds its title; no amount changes here.
                                str += "<br />&nbsp;" + dr["promotionTitle"].ToString();
                                isOrderFromFreight = "true";
                            }
                        }
                        else if (Convert.ToInt32(dr["promotionType"]) == 2)
                        {
                            //判断是否满足上下限和促销时间
                            if (isGoodsDiscount >= Convert.ToDecimal(dr["floorAmount"])
                                && isGoodsDiscount < Convert.ToDecimal(dr["limitAmount"])
                                && DateTime.Now >= Convert.ToDateTime(dr["startTime"])
                                && DateTime.Now <= Convert.ToDateTime(dr["endTime"]))
                            {
                                // The discount column holds the percentage paid, so the saving is
                                // amount × (1 − discount/100): an eligible 200 at discount 90
                                // saves 200 × 0.1 = 20. If several discount promotions match, each
                                // title is listed, but the last one's saving replaces the others.
                                discount = isGoodsDiscount * (Convert.ToDecimal(1) - (Convert.ToDecimal(dr["discount"]) / 100));
                                str += "<br />&nbsp;" + dr["promotionTitle"].ToString() + "，减" + String.Format("{0:C}", discount);
                            }
                        }
                        else if (Convert.ToInt32(dr["promotionType"]) == 3)
                        {
                            //判断是否满足上下限和促销时间
                            if (isGoodsTotalReduce >= Convert.ToDecimal(dr["floorAmount"])
                                && isGoodsTotalReduce < Convert.ToDecimal(dr["limitAmount"])
                                && DateTime.Now >= Convert.ToDateTime(dr["startTime"])
                                && DateTime.Now <= Convert.ToDateTime(dr["endTime"]))
                            {
                                // The reduction is the fixed preferentialAmount; as with
                                // discounts, a later matching promotion replaces an earlier
                                // reduction while both titles are listed.
                                promotionTotalReduce = Convert.ToDecimal(dr["preferentialAmount"]);
                                str += "<br />&nbsp;" + dr["promotionTitle"].ToString() + "，减" + String.Format("{0:C}", promotionTotalReduce);
                            }
                        }
                        else if (Convert.ToInt32(dr["promotionType"]) == 4)
                        {
                            //判断是否满足上下限和促销时间
                            if (isGoodsGift >= Convert.ToDecimal(dr["floorAmount"])
                                && isGoodsGift < Convert.ToDecimal(dr["limitAmount"])
                                && DateTime.Now >= Convert.ToDateTime(dr["startTime"])
                                && DateTime.Now <= Convert.ToDateTime(dr["endTime"]))
                            {
                                // Gift promotions only add their title; no amount changes.
                                str += "<br />&nbsp;" + dr["promotionTitle"].ToString();
                            }
                        }
                        else if (Convert.ToInt32(dr["promotionType"]) == 5)
                        {
                            //判断是否满赠送积分
                            //商品总积分 + 促销赠送积分
                            if (isSendIntegral >= Convert.ToDecimal(dr["floorAmount"])
                                && isSendIntegral < Convert.ToDecimal(dr["limitAmount"])
                                && DateTime.Now >= Convert.ToDateTime(dr["startTime"])
                                && DateTime.Now <= Convert.ToDateTime(dr["endTime"]))
                            {
                                // Adds presentedIntegral, and with isOverlap 1 also the points of
                                // every flagged item. Each matching type 5 promotion adds again,
                                // so two matching promotions with isOverlap 1 count the flagged
                                // items' points twice.
                                giveIntegral += Convert.ToInt32(dr["presentedIntegral"]);
                                //判断是否添加其他积分
                                if (Convert.ToInt32(dr["isOverlap"]) == 1)
                                {
                                    foreach (DataRow drShowCart in dt.Rows)
                                    {
                                        if (Convert.ToInt32(drShowCart["isSendIntegral"]) == 1)
                                        {
                                            giveIntegral += (Convert.ToInt32(drShowCart["giveIntegral"]) * Convert.ToInt32(drShowCart["amount"]));
                                        }
                                    }
                                }
                                str += "<br />&nbsp;" + dr["promotionTitle"].ToString();
                            }
                        }
                    }
                    // Example: line totals of 300, a reduction of 30 and a discount of 20 give
                    // 250, shown as both the goods amount and the amount to pay, since freight is
                    // not included here.
                    isGoodsIntegral = isGoodsIntegral - promotionTotalReduce - discount;
                    // sSumFreight starts at ￥0.00, and sSumGoods and sSumTotal show the goods
                    // amount; the delivery-way radios pass their freight separately through
                    // changeDeliveryWay.
                    sb.AppendLine("<p id=\"pTotal\"><span>商品数量总计：<strong>" + sum + "</strong>件</span><span>赠送积分总计：<strong>" + giveIntegral + "</strong>分</span><span>商品金额总数：<strong id=\"sSumGoods\">" + String.Format("{0:C}", isGoodsIntegral) + "</strong></span><span>运费：<strong id=\"sSumFreight\">￥0.00</strong></span></p>");
                    sb.AppendLine("<p><span><strong>" + (str != "" ? "参加促销活动：" : "") + str + "</strong></span></p>");
                    sb.AppendLine("<p class=\"textright\"><strong id=\"sSumTotal\">您共需要为订单支付：" + String.Format("{0:C}", isGoodsIntegral) + "</strong></p>");
                    // hdGoodsSum holds the raw decimal in the server's current culture format, and
                    // hdFromFreight holds the string "true" or "false".
                    sb.AppendLine("<input id=\"hdGoodsSum\" type=\"hidden\" value=\"" + isGoodsIntegral + "\" />");
                    sb.AppendLine("<input id=\"hdFromFreight\" type=\"hidden\" value=\"" + isOrderFromFreight + "\" />");

                }
            }
            catch
            {
            }
            return sb;
        }

        /// <summary>
        /// 付款方式读取
        /// </summary>
        /// <returns></returns>
        protected StringBuilder PaymentBind()
        {
            // Renders payment choices for the first child of paymentMethod whose checked attribute
            // is "true". Id "1" gives a preselected Alipay direct-pay radio followed by rows of
            // bank radios, four to a row. Id "2" gives a single preselected PayPal radio. Any
            // other id, or no checked entry, gives empty output. All radios share the name
            // pay_bank, and each value is the code that identifies that choice.
            StringBuilder sb = new StringBuilder();
            try
            {
                string id = "";
                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath(this.xmlPath));
                // A file without a paymentMethod root makes SelectSingleNode return null; the
                // resulting exception is caught and the output stays empty.
                XmlNodeList xnl = doc.SelectSingleNode("paymentMethod").ChildNodes;
                foreach (XmlNode xn in xnl)
                {
                    // The cast expects each child to be an element, so a comment node met before
                    // the checked entry throws, which is caught and leaves the output empty.
                    XmlElement xe = (XmlElement)xn;
                    if (xe.GetAttribute("checked") == "true")
                    {
                        id = xe.GetAttribute("id");
                        break;
                    }
                }
                if (id == "1")
                {
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td colspan=\"3\"><input type=\"radio\" name=\"pay_bank\" value=\"directPay\" checked=\"checked\" /><img src=\"/cn/payment/alipay_1.gif\" alt=\"支付宝\" /></td>");
                    sb.AppendLine("</tr>");
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"ICBCB2C\" /><img src=\"/cn/payment/ICBC_OUT.gif\" alt=\"中国工商银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CMB\" /><img src=\"/cn/payment/CMB_OUT.gif\" alt=\"招商银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CCB\" /><img src=\"/cn/payment/CCB_OUT.gif\" alt=\"中国建设银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"BOCB2C\" /><img src=\"/cn/payment/BOC_OUT.gif\" alt=\"中国银行\" /></td>");
                    sb.AppendLine("</tr>");
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"ABC\" /><img src=\"/cn/payment/ABC_OUT.gif\" alt=\"中国农业银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"COMM\" /><img src=\"/cn/payment/COMM_OUT.gif\" alt=\"交通银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"SPDB\" /><img src=\"/cn/payment/SPDB_OUT.gif\" alt=\"浦发银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"GDB\" /><img src=\"/cn/payment/GDB_OUT.gif\" alt=\"广东发展银行\" /></td>");
                    sb.AppendLine("</tr>");
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CITIC\" /><img src=\"/cn/payment/CITIC_OUT.gif\" alt=\"中信银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CEBBANK\" /><img src=\"/cn/payment/CEB_OUT.gif\" alt=\"中国光大银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CIB\" /><img src=\"/cn/payment/CIB_OUT.gif\" alt=\"兴业银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"SDB\" /><img src=\"/cn/payment/SDB_OUT.gif\" alt=\"深圳发展银行\" /></td>");
                    sb.AppendLine("</tr>");
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CMBC\" /><img src=\"/cn/payment/CMBC_OUT.gif\" alt=\"中国民生银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"HZCBB2C\" /><img src=\"/cn/payment/HZCB_OUT.gif\" alt=\"杭州银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"SHBANK\" /><img src=\"/cn/payment/SHBANK_OUT.gif\" alt=\"上海银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"NBBANK\" /><img src=\"/cn/payment/NBBANK_OUT.gif\" alt=\"宁波银行\" /></td>");
                    sb.AppendLine("</tr>");
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"SPABANK\" /><img src=\"/cn/payment/SPABANK_OUT.gif\" alt=\"平安银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"BJRCB\" /><img src=\"/cn/payment/BJRCB_OUT.gif\" alt=\"北京农村商业银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"ICBCBTB\" /><img src=\"/cn/payment/ENV_ICBC_OUT.gif\" alt=\"中国工商银行(企业)\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CCBBTB\" /><img src=\"/cn/payment/ENV_CCB_OUT.gif\" alt=\"中国建设银行(企业)\" /></td>");
                    sb.AppendLine("</tr>");
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"SPDBB2B\" /><img src=\"/cn/payment/ENV_SPDB_OUT.gif\" alt=\"浦发银行(企业)\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"ABCBTB\" /><img src=\"/cn/payment/ENV_ABC_OUT.gif\" alt=\"中国农业银行(企业)\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"fdb101\" /><img src=\"/cn/payment/FDB_OUT.gif\" alt=\"富滇银行\" /></td>");
                    sb.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"PSBC-DEBIT\" /><img src=\"/cn/payment/PSBC_OUT.gif\" alt=\"中国邮政储蓄银行\" /></td>");
                    sb.AppendLine("</tr>");
                }
                else if (id == "2")
                {
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td colspan=\"3\"><input type=\"radio\" name=\"pay_bank\" value=\"Paypal\" checked=\"checked\" /><img src=\"/cn/payment/paypal.gif\" alt=\"Paypal\" /></td>");
                    sb.AppendLine("</tr>");
                }
            }
            catch
            {
            }
            return sb;
        }

    }
}
