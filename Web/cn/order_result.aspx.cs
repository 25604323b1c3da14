/*
 * Builds the order result page for a signed-in user. Page_Load sends visitors with no session user
 * to the login page. OrderBind returns an HTML fragment summarising the order named by the orderNo
 * query value. It renders that fragment only when the order exists and a second lookup links it to
 * the session user's Id. The fragment shows totals, a pay control chosen by payStatus, and hidden
 * inputs holding the order number, payment method and bank.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Web.cn
{
    public partial class order_result : System.Web.UI.Page
    {
        /// <summary>
        /// OrderBind uses this manager for both of its order lookups.
        /// </summary>
        protected BLL.OrderManager om = new BLL.OrderManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["user"] == null)
            {
                // Replace swaps every "aspx" in the path and query, so
                // /cn/order_result.aspx?orderNo=5 is passed as ru=/cn/order_result.html?orderNo=5.
                Response.Redirect("web_login.html?ru=" + HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
            }
        }

        /// <summary>
        /// 订单绑定
        /// </summary>
        protected StringBuilder OrderBind()
        {
            // Stays empty when orderNo is absent, the order is not found or the order is not the
            // user's; if an exception occurs, the catch below keeps whatever was already appended.
            StringBuilder sb = new StringBuilder();
            try
            {
                if (Request.QueryString["orderNo"] != null)
                {
                    DataTable dt = om.GetOrderByOrderNo(Request.QueryString["orderNo"]);
                    // The second query ties the order to the session user's Id; only the first row
                    // of the first query is rendered.
                    if (dt.Rows.Count > 0 && om.GetOrderByOrderUserAndOrderNo((Session["user"] as Models.User).Id, Request.QueryString["orderNo"]).Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        sb.AppendLine("<table class=\"secondtable\">");
                        sb.AppendLine("<tr>");
                        sb.AppendLine("<th>订单编号</th>");
                        sb.AppendLine("<th>订单总金额</th>");
                        sb.AppendLine("<th>配送方式</th>");
                        sb.AppendLine("<th>支付方式</th>");
                        sb.AppendLine("</tr>");
                        sb.AppendLine("<tr>");
                        sb.AppendLine("<td>" + dr["orderNo"] + "<a href=\"/cn/member_center/order_info.html?orderNo=" + Request.QueryString["orderNo"] + "\" target=\"_blank\">[查看订单详情]</a></td>");
                        // {0:C} formats the amount in the current culture's currency.
                        sb.AppendLine("<td><strong>" + String.Format("{0:C}", Convert.ToDecimal(dr["orderTotal"])) + "</strong></td>");
                        sb.AppendLine("<td>" + dr["deliveryWay"] + "</td>");
                        sb.AppendLine("<td>" + dr["payment"] + "</td>");
                        sb.AppendLine("</tr>");
                        sb.AppendLine("</table>");
                        sb.AppendLine("<p><span>商品数量总计：<strong>" + dr["goodsEntityCount"] + "</strong>件</span><span>赠送积分总计：<strong>" + dr["presentedIntegra"] + "</strong>分</span><span>应付金额：<strong>" + String.Format("{0:C}", Convert.ToDecimal(dr["orderTotal"])) + "</strong>(含运费:" + String.Format("{0:C}", Convert.ToDecimal(dr["deliveryMoney"])) + ")</span></p>");
                        // A payStatus of 0 shows the submit button and 1 shows a disabled paid
                        // button; any other value shows neither.
                        if (Convert.ToInt32(dr["payStatus"]) == 0)
                        {
                            sb.AppendLine("<p class=\"textright\"><input id=\"btnOrderPay\" type=\"submit\" class=\"saile_submit\" value=\"立即支付\" /></p>");
                        }
                        else if (Convert.ToInt32(dr["payStatus"]) == 1)
                        {
                            sb.AppendLine("<p class=\"textright\"><input class=\"saile_submit\" type=\"button\" value=\"已支付\" disabled=\"disabled\" /></p>");
                        }
                        // The order number is attribute-encoded here before being written into the
                        // value attribute.
                        sb.AppendLine("<input id=\"hdfOrderNo\" type=\"hidden\" value=\"" + HttpUtility.HtmlAttributeEncode(Request.QueryString["orderNo"]) + "\" />");
                        sb.AppendLine("<input id=\"hdfPayment\" type=\"hidden\" value=\"" + dr["payment"] + "\" />");
                        sb.AppendLine("<input id=\"hdfPayBank\" type=\"hidden\" value=\"" + dr["payBank"] + "\" />");
                    }
                }
            }
            catch
            { 
            }

            return sb;
        }
    }
}
