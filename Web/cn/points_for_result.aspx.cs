/*
 * Renders the result of a points-exchange order for the signed-in user. Page_Load sends visitors
 * without a session user to the login page with a return URL. OrderBind looks up the order by the
 * orderNo query value and the user's Id, then reads the exchange points from the record whose id
 * is stored in the order's goodsEntitys column. It returns an HTML table, an action button and
 * hidden fields describing the order.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using Models;
using BLL;

namespace Web.cn
{
    public partial class points_for_result : System.Web.UI.Page
    {
        protected PointsForOrderManager om = new PointsForOrderManager();
        protected GoodsEntitysManager gem = new GoodsEntitysManager();
        protected PointsForManager pfm = new PointsForManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The return URL is the current path and query with every "aspx" replaced by "html".
            // For example, /cn/points_for_result.aspx?orderNo=5 becomes
            // /cn/points_for_result.html?orderNo=5.
            if (HttpContext.Current.Session["user"] == null) Response.Redirect("web_login.html?ru=" + HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
        }

        protected StringBuilder OrderBind()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                // If orderNo is absent or no row matches, an empty builder is returned. An
                // exception keeps whatever had been appended before it.
                if (Request.QueryString["orderNo"] != null)
                {
                    DataTable dt = om.GetOrderInfoByOrderNo(Request.QueryString["orderNo"], (Session["user"] as User).Id);
                    if (dt.Rows.Count > 0)
                    {
                        // The order's goodsEntitys value is the id passed to GetPointsForById, and
                        // that result's first row supplies exchangePoints.
                        DataTable dtPointsFor = pfm.GetPointsForById(Convert.ToInt32(dt.Rows[0]["goodsEntitys"]));
                        DataRow dr = dt.Rows[0];
                        result.AppendLine("<table class=\"secondtable\">");
                        result.AppendLine("<tr>");
                        result.AppendLine("<th>订单编号</th>");
                        result.AppendLine("<th>兑换积分</th>");
                        result.AppendLine("</tr>");
                        result.AppendLine("<tr>");
                        result.AppendLine("<td>" + dr["orderNo"] + "<a href=\"/cn/member_center/points_for_order_info.html?orderNo=" + Request.QueryString["orderNo"] + "\" target=\"_blank\">[查看订单详情]</a></td>");
                        result.AppendLine("<td><strong>" + dtPointsFor.Rows[0]["exchangePoints"] + "</strong></td>");
                        result.AppendLine("</tr>");
                        result.AppendLine("</table>");
                        // A payStatus of 0 renders an active exchange button, and 1 renders a
                        // disabled button. Any other value renders no button.
                        if (Convert.ToInt32(dr["payStatus"]) == 0) result.AppendLine("<p class=\"textright\"><input id=\"btnOrderPay\" type=\"submit\" class=\"saile_submit\" value=\"立即兑换\" /></p>");
                        else if (Convert.ToInt32(dr["payStatus"]) == 1) result.AppendLine("<p class=\"textright\"><input class=\"saile_submit\" type=\"button\" value=\"已兑换\" disabled=\"disabled\" /></p>");
                        result.AppendLine("<input id=\"hdfOrderNo\" type=\"hidden\" value=\"" + Request.QueryString["orderNo"] + "\" />");
                        // pay_bank is attribute-encoded before it is placed in the hidden field's
                        // value.
                        result.AppendLine("<input id=\"hdfPayment\" type=\"hidden\" value=\"" + HttpUtility.HtmlAttributeEncode(Request.QueryString["pay_bank"]) + "\" />");
                    }
                }
            }
            catch { }
            return result;
        }
    }
}
