/*
 * Renders the detail view of one points-exchange order as HTML for the signed-in member. Page_Load
 * sends visitors with no session user to the login page, passing a return path. OrderBind then
 * loads the order named by the orderNo query value together with the session user's id. It builds
 * status lines, consignee details, the points total and the exchanged item, which needs a second
 * lookup through pfm. Any exception inside OrderBind is swallowed, so the caller gets whatever
 * markup was appended before the failure, possibly nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data;
using System.Text;
using Models;

namespace Web.cn.member_center
{
    public partial class points_for_order_info : System.Web.UI.Page
    {
        protected PointsForOrderManager om = new PointsForOrderManager();
        /// <summary>
        /// Resolves the integer in an order's goodsEntitys column into the exchanged item's image
        /// and name.
        /// </summary>
        protected PointsForManager pfm = new PointsForManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The return path replaces every "aspx" in both the path and the query with "html", so
            // /cn/member_center/points_for_order_info.aspx?orderNo=A1 becomes
            // points_for_order_info.html?orderNo=A1.
            if (HttpContext.Current.Session["user"] == null) Response.Redirect("/cn/web_login.html?ru=" + HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
        }

        /// <summary>
        /// Returns an empty builder when orderNo is absent or no row comes back. With no session
        /// user, the as-cast yields null and reading Id throws into the empty catch, which also
        /// gives an empty result. Only the first returned row is used.
        /// </summary>
        protected StringBuilder OrderBind()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                if (Request.QueryString["orderNo"] != null)
                {
                    DataTable dt = om.GetOrderInfoByOrderNo(Request.QueryString["orderNo"], (Session["user"] as User).Id);
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        result.AppendLine("<div>");
                        result.AppendLine("<h6>订单状态 [订单编号：" + dr["orderNo"] + "]</h6>");
                        // Status codes 0 to 4 map to waiting, confirmed, cancelled, invalid and
                        // returned; any other code adds no status line.
                        switch (Convert.ToInt32(dr["orderStatus"]))
                        {
                            case 0:
                                result.AppendLine("<p>等待订单处理</p>");
                                break;
                            case 1:
                                result.AppendLine("<p>订单已确认</p>");
                                break;
                            case 2:
                                result.AppendLine("<p>订单已取消</p>");
                                break;
                            case 3:
                                result.AppendLine("<p>订单无效</p>");
                                break;
                            case 4:
                                result.AppendLine("<p>订单已退货</p>");
                                break;
                        }
                        // A payStatus of 0 shows the btnOrderPay exchange button; every other
                        // value is shown as completed.
                        result.AppendLine("<p>" + (Convert.ToInt32(dr["payStatus"]) == 0 ? "您尚未完成积分兑换<br /><input id=\"btnOrderPay\" type=\"button\" class=\"submit_btn\" value=\"立即兑换\" />" : "积分兑换完成") + "</p>");
                        // The hidden field hdfOrderNo puts the order number in the page beside the
                        // btnOrderPay and btnConfirm buttons, which have no handlers in this
                        // class.
                        result.AppendLine("<input id=\"hdfOrderNo\" type=\"hidden\" value=\"" + dr["orderNo"] + "\" />");
                        // Delivery code 0 is not shipped, 1 is shipped with a btnConfirm receipt
                        // button, and 2 is received; other codes add nothing.
                        switch (Convert.ToInt32(dr["deliveryStatus"]))
                        {
                            case 0:
                                result.AppendLine("<p>未发货</p>");
                                break;
                            case 1:
                                result.AppendLine("<p>已发货<br /><input id=\"btnConfirm\" type=\"button\" class=\"submit_btn\" value=\"确认收货\" /></p>");
                                break;
                            case 2:
                                result.AppendLine("<p>已收货</p>");
                                break;
                        }
                        result.AppendLine("</div>");
                        result.AppendLine("<table>");
                        result.AppendLine("<tr>");
                        result.AppendLine("<th colspan=\"4\">收货信息</th>");
                        result.AppendLine("</tr>");
                        result.AppendLine("<tr>");
                        result.AppendLine("<td><strong>收货人姓名：</strong></td>");
                        result.AppendLine("<td>" + dr["consignee"] + "</td>");
                        result.AppendLine("<td><strong>收货地区：</strong></td>");
                        // A region containing a comma shows only its first two parts joined with
                        // no separator: "A,B,C" gives "AB" and "A," gives "A". Splitting a string
                        // that holds a comma yields at least two parts, so index 1 always exists.
                        result.AppendLine("<td>" + (dr["region"].ToString().IndexOf(",") == -1 ? dr["region"] : dr["region"].ToString().Split(',').GetValue(0).ToString() + dr["region"].ToString().Split(',').GetValue(1).ToString()) + "</td>");
                        result.AppendLine("</tr>");
                        result.AppendLine("<tr>");
                        result.AppendLine("<td><strong>详细地址：</strong></td>");
                        result.AppendLine("<td>" + dr["address"] + "</td>");
                        result.AppendLine("<td><strong>邮政编码：</strong></td>");
                        result.AppendLine("<td>" + dr["zipCode"] + "</td>");
                        result.AppendLine("</tr>");
                        result.AppendLine("<tr>");
                        result.AppendLine("<td><strong>联系电话：</strong></td>");
                        result.AppendLine("<td>" + dr["telephone"] + "</td>");
                        result.AppendLine("<td><strong>手机号码：</strong></td>");
                        result.AppendLine("<td>" + dr["mobile"] + "</td>");
                        result.AppendLine("</tr>");
                        result.AppendLine("<tr>");
                        result.AppendLine("<td colspan=\"1\"><strong>订单附言：</strong></td>");
                        result.AppendLine("<td colspan=\"3\">" + dr["postscript"] + "</td>");
                        result.AppendLine("</tr>");
                        result.AppendLine("</table>");
                        result.AppendLine("<table>");
                        result.AppendLine("<tr>");
                        result.AppendLine("<th colspan=\"2\">兑换信息</th>");
                        result.AppendLine("</tr>");
                        result.AppendLine("<tr>");
                        result.AppendLine("<td><strong>兑换积分：</strong></td>");
                        result.AppendLine("<td><em>" + dr["orderIntegral"] + "</em></td>");
                        result.AppendLine("</tr>");
                        result.AppendLine("</table>");
                        result.AppendLine("<table>");
                        result.AppendLine("<tr>");
                        result.AppendLine("<th>商品图片</th>");
                        result.AppendLine("<th>商品名称</th>");
                        result.AppendLine("<th>兑换积分</th>");
                        result.AppendLine("<th>数量</th>");
                        result.AppendLine("</tr>");
                        result.AppendLine("<tr>");
                        // goodsEntitys must convert to an integer. If it doesn't, or the lookup
                        // returns no rows and Rows[0] throws, the catch returns the markup built
                        // so far with the item row still open.
                        DataTable dtPointsFor = pfm.GetPointsForById(Convert.ToInt32(dr["goodsEntitys"]));
                        result.AppendLine("<td class=\"firsttd\"><img src=\"" + dtPointsFor.Rows[0]["image"] + "\" alt=\"" + dtPointsFor.Rows[0]["name"] + "\" /></td>");
                        result.AppendLine("<td>" + dtPointsFor.Rows[0]["name"] + "</td>");
                        // The item's points cell repeats the order-level orderIntegral rather than
                        // reading a value from dtPointsFor.
                        result.AppendLine("<td>" + dr["orderIntegral"] + "</td>");
                        result.AppendLine("<td>" + dr["amount"] + "</td>");
                        result.AppendLine("</tr>");
                        result.AppendLine("</table>");
                    }
                }
            }
            catch { }
            return result;
        }

    }
}
