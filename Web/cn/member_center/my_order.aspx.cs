/*
 * Renders the signed-in user's orders as HTML table rows and returns them as a StringBuilder. For
 * each order row from OrderManager, it looks up the order's goods and, for each goods entity, its
 * specification pairs, then adds date, total and status cells. An optional orderNo query value is
 * passed to the order lookup together with the user id. Page_Load redirects anonymous visitors to
 * the login page.
 */
using System;
using System.Data;
using System.Text;
using System.Web;

namespace Web.cn.member_center
{
    public partial class my_order : System.Web.UI.Page
    {
        protected BLL.OrderManager om = new BLL.OrderManager();
        protected BLL.OrderGoodsEntitysManager ogem = new BLL.OrderGoodsEntitysManager();
        protected BLL.GoodsEntitysSpecificationsManager gesm = new BLL.GoodsEntitysSpecificationsManager();

        /// <summary>
        /// Stays empty unless the query string supplies orderNo, and is then passed to the lookup
        /// as is.
        /// </summary>
        protected string orderNo = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["user"] == null)
                Response.Redirect("/cn/web_login.html?ru=" + HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
        }

        //个人订单
        protected StringBuilder GetUserOrder()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                if (Session["user"] != null)
                {
                    if (Request.QueryString["orderNo"] != null)
                        orderNo = Request.QueryString["orderNo"];
                    DataTable dt = om.GetOrderByOrderUserAndOrderNo((Session["user"] as Models.User).Id, orderNo);
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            sb.AppendLine("<tr>");
                            // The first cell links to order_info.html, carrying the order number
                            // in the query string.
                            sb.AppendLine("<td style=\"height: 32px\"><a href=\"order_info.html?orderNo=" + dr["orderNo"] + "\">" + dr["orderNo"] + "</a></td>");
                            //绑定订单商品
                            DataTable dtOrdersGoods = ogem.GetOrderGoodsEntitysByOrderNo(dr["orderNo"].ToString());
                            string goodsName;
                            goodsName = "";
                            for (int j =0; j < dtOrdersGoods.Rows.Count; j++)
                            {
                                // Goods are separated by <br />, and each name is followed by its
                                // specifications in brackets. For example, a shirt with Color red
                                // and Size L gives "Shirt [Color：red&nbsp;&nbsp;Size：L]".
                                goodsName += (j == 0 ? "" : "<br />")  + dtOrdersGoods.Rows[j]["goodsName"].ToString();

                                //商品显示具体规格值
                                DataTable dtGoodsSpecif = gesm.FrontDeskGetGoodsEntitysSpecificationsByGoodsEntitys(Convert.ToInt32(dtOrdersGoods.Rows[j]["goodsEntitys"]));
                                // The brackets are added only when the goods entity has at least
                                // one specification row, so goods without specifications show the
                                // bare name.
                                if (dtGoodsSpecif.Rows.Count > 0)
                                    goodsName += " [";
                                for (int k = 0; k < dtGoodsSpecif.Rows.Count; k++)
                                {
                                    goodsName = goodsName + (k > 0 ? "&nbsp;&nbsp;" : "") + dtGoodsSpecif.Rows[k]["specificationsName"] + "：" + dtGoodsSpecif.Rows[k]["specificationsValueName"];
                                }
                                if (dtGoodsSpecif.Rows.Count > 0)
                                    goodsName += "]";
                            }
                            sb.AppendLine("<td style=\"height: 32px;text-align:left\"><a href=\"order_info.html?orderNo=" + dr["orderNo"] + "\">" + goodsName + "</a></td>");
                            sb.AppendLine("<td style=\"height: 32px\">" + Convert.ToDateTime(dr["createTime"]).ToString("yyyy/MM/dd") + "</td>");
                            // {0:C} formats the total with the current culture's currency symbol.
                            sb.AppendLine("<td style=\"height: 32px\">" + string.Format("{0:C}", dr["orderTotal"]) + "</td>");
                            string payState = "", deliveryState = "";
                            // A status code not listed in either switch leaves its label empty,
                            // and the cell still renders the <br />.
                            switch (Convert.ToInt32(dr["payStatus"]))
                            {
                                case 0:
                                    payState = "[未支付]";
                                    break;
                                case 1:
                                    payState = "[已支付]";
                                    break;
                            }
                            switch (Convert.ToInt32(dr["deliveryStatus"]))
                            {
                                case 0:
                                    deliveryState = "[未发货]";
                                    break;
                                case 1:
                                    // Shipped orders get a confirm-receipt link that passes the
                                    // order number to the client-side aConfirm function.
                                    deliveryState = "[已发货]<br /><a href=\"javascript:return false;\" onclick=\"aConfirm('" + dr["orderNo"] + "');\">[确认收货]</a>";
                                    break;
                                case 2:
                                    // Received orders link to the goods comment page for that
                                    // order number.
                                    deliveryState = "[已收货]<br /><a href=\"/cn/goods_comment.html?orderNo=" + dr["orderNo"] + "\">商品评价</a>";
                                    break;

                            }
                            sb.AppendLine("<td style=\"height: 32px\">" + payState + "<br />" + deliveryState + "</td>");
                            sb.AppendLine("</tr>");
                        }
                    }
                    else
                    {
                        // When no orders match, a single row spanning the five columns shows a
                        // not-found message.
                        sb.AppendLine("<tr>");
                        sb.AppendLine("<td colspan=\"5\" style=\"text-align: center; color: #ff0000;\">没有找到任何记录</td>");
                        sb.AppendLine("</tr>");
                    }
                }
            }
            catch
            {
            }
            // After an exception, whatever rows were built so far are returned, possibly none.
            return sb;
        }

    }
}
