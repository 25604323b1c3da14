/*
 * Builds the HTML for the shopping cart page: one table row per cart line, plus a summary
 * paragraph of totals. Both are returned as StringBuilders for the page markup to write out. Both
 * methods resolve the cart owner the same way: the User in session comes first, and the
 * shopping_cart_mac cookie value is the fallback. They then load the cart rows through scm. For
 * each row, the row builder also queries ggm for a gallery image and gesm for the entity's
 * specifications.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using BLL;
using Models;

namespace Web
{
    public partial class shopping_cart : System.Web.UI.Page
    {
        /// <summary>
        /// These managers are created with each page instance and shared by both bind methods.
        /// </summary>
        protected ShoppingCartManager scm = new ShoppingCartManager();
        protected GoodsEntitysSpecificationsManager gesm = new GoodsEntitysSpecificationsManager();
        protected GoodGalleryManager ggm = new GoodGalleryManager();

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #region 绑定

        /// <summary>
        /// 购物车绑定
        /// </summary>
        /// <returns></returns>
        protected StringBuilder ShoppingCartBind()
        {
            StringBuilder shoppingCartsb = new StringBuilder();

            try
            {
                // With no session user and no cookie, user_id stays an empty string and is still
                // passed to GetShoppingCartByUser.
                string user_id = "";
                // 非会员查看购物车时判断
                if (Session["user"] == null && HttpContext.Current.Request.Cookies["shopping_cart_mac"] != null)
                {
                    user_id = HttpContext.Current.Request.Cookies["shopping_cart_mac"].Value;
                }
                else if (Session["user"] != null)
                {
                    // A session user takes precedence over the cookie even when both are present.
                    user_id = (Session["user"] as User).Id.ToString();
                }

                DataTable dt = scm.GetShoppingCartByUser(user_id);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        shoppingCartsb.AppendLine("<tr>");
                        shoppingCartsb.AppendLine("<td><a href=\"/cn/goods.html?id=" + dr["gId"] + "\" target=\"_blank\">" + dr["goodsArtno"] + "</a></td>");

                        // Only the first gallery row is used; when there are no rows, the img gets
                        // an empty src and alt.
                        DataTable galleryImgDt = ggm.GetGoodGalleryByGoods(Convert.ToInt32(dr["gid"]));
                        shoppingCartsb.AppendLine("<td><a href=\"/cn/goods.html?id=" + dr["gId"] + "\" target=\"_blank\"><img src=\""
                            + (galleryImgDt.Rows.Count > 0 ? galleryImgDt.Rows[0]["thumbImg"] : "") + "\" alt=\"" + (galleryImgDt.Rows.Count > 0 ? galleryImgDt.Rows[0]["imgAlt"] : "") + "\" /></a></td>");

                        shoppingCartsb.AppendLine("<td><a href=\"/cn/goods.html?id=" + dr["gId"] + "\" target=\"_blank\">" + dr["goodsName"] + "</a>");

                        DataTable specificationsDt = gesm.FrontDeskGetGoodsEntitysSpecificationsByGoodsEntitys(Convert.ToInt32(dr["geid"]));
                        // Specifications are appended inside the name cell as name：value pairs,
                        // separated by two non-breaking spaces, e.g. A：x&nbsp;&nbsp;B：y; with no
                        // rows, nothing follows the link.
                        for (int i = 0; i < specificationsDt.Rows.Count; i++)
                        {
                            shoppingCartsb.Append((i > 0 ? "&nbsp;&nbsp;" : "") + specificationsDt.Rows[i]["specificationsName"] + "：" + specificationsDt.Rows[i]["specificationsValueName"]);
                        }

                        shoppingCartsb.Append("</td>");
                        // {0:C} uses the current thread culture's currency format, so the symbol
                        // and decimals follow that culture.
                        shoppingCartsb.AppendLine("<td>" + string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</td>");

                        // The row's sid links the quantity input id (amount followed by sid) to
                        // the amountJian, amountJia and changeAmount script calls, so those
                        // scripts must use the same id pattern.
                        shoppingCartsb.AppendLine("<td><p class=\"number\"><input type=\"button\" value=\"-\" onclick=\"amountJian('" + dr["sid"] + "');\" /><span><input id=\"amount"
                            + dr["sid"] + "\" type=\"text\" maxlength=\"5\" onchange=\"changeAmount('" + dr["sid"] + "');\" value=\"" + dr["amount"]
                            + "\"  /></span><input type=\"button\" value=\"+\" onclick=\"amountJia('" + dr["sid"] + "');\" /></p></td>");

                        // The line total is read from the row, not recomputed from salePrice and
                        // amount.
                        shoppingCartsb.AppendLine("<td>" + string.Format("{0:C}", Convert.ToDecimal(dr["total"])) + "</td>");

                        // Removal goes to shopping_cart.ashx with this row's sid, after the
                        // customButton confirmation.
                        shoppingCartsb.AppendLine("<td><a href=\"javascript:\" onclick=\"customButton('确定要清空购物车吗？','确定','/cn/shopping_cart.ashx?sid=" + dr["sid"] + "','取消');\">删除</a></td>");
                        shoppingCartsb.AppendLine("</tr>");
                    }
                }
                else
                {
                    shoppingCartsb.AppendLine("<tr>");
                    // colspan 7 spans the seven cells that each item row emits.
                    shoppingCartsb.AppendLine("<td colspan=\"7\" style=\"text-align: center; color: #ff0000;\">购物车目前没有加入任何商品</td>");
                    shoppingCartsb.AppendLine("</tr>");
                }
            }
            catch
            {

            }

            // If any step throws, the exception is discarded and the rows appended so far are
            // returned.
            return shoppingCartsb;
        }

        /// <summary>
        /// 购物车总数
        /// </summary>
        /// <returns></returns>
        protected StringBuilder ShoppingCartTotalBind()
        {
            StringBuilder shoppingCartTotalsb = new StringBuilder();

            try
            {
                int IntegralTotal = 0, amountTotal = 0;
                decimal totalTotal = 0;

                // This empty table is replaced by the query result below.
                DataTable dt = new DataTable();
                string user_id = "";
                // 非会员查看购物车时判断
                if (Session["user"] == null && HttpContext.Current.Request.Cookies["shopping_cart_mac"] != null)
                {
                    user_id = HttpContext.Current.Request.Cookies["shopping_cart_mac"].Value;
                }
                else if (Session["user"] != null)
                {
                    user_id = (Session["user"] as User).Id.ToString();
                }
                dt = scm.GetShoppingCartByUser(user_id);

                foreach (DataRow dr in dt.Rows)
                {
                    // Points are giveIntegral times quantity for each line, e.g. 10 points with
                    // amount 3 adds 30. Quantities and row totals are summed directly.
                    IntegralTotal += Convert.ToInt32(dr["giveIntegral"]) * Convert.ToInt32(dr["amount"]);
                    amountTotal += Convert.ToInt32(dr["amount"]);
                    totalTotal += Convert.ToDecimal(dr["total"]);
                }

                shoppingCartTotalsb.AppendLine("<p id=\"pTotal\"><span>商品数量总计：<strong>" + amountTotal + "</strong>件</span><span>赠送积分总计：<strong>" + IntegralTotal

                                        + "</strong>分</span><span>商品金额总数：<strong>" + string.Format("{0:C}", totalTotal) + "</strong></span></p>");

            }
            catch
            {
            }

            // On an exception the builder comes back empty, because the paragraph is appended only
            // after every row has been summed.
            return shoppingCartTotalsb;
        }
        #endregion
    }
}
