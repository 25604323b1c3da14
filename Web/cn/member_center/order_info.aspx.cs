/*
 * Renders a member's order details as an HTML fragment built in server code. Page_Load sends
 * visitors without a "user" session entry to the login page and passes the requested address back
 * as a return value. OrderBind reads the order number from the query string and loads the order
 * through the order manager. It writes markup only when that order belongs to the session user: a
 * status block with payment choices, a consignee table, a payment table, and one row per purchased
 * item. For each item it looks up a thumbnail and specification values through the other managers.
 * The four manager fields are created with each page instance and are read only by OrderBind.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Web.Old_App_Code;

namespace Web.cn.member_center
{
	public partial class order_info : System.Web.UI.Page
	{
		/// <summary>
		/// Looks up an order by its number; OrderBind reads orderUser, status, payment, consignee
		/// and money columns from the first returned row.
		/// </summary>
		protected BLL.OrderManager om = new BLL.OrderManager();
		/// <summary>
		/// Supplies the purchased line items of an order; OrderBind reads gid, goodsEntitys,
		/// goodsName, price and amount from each row.
		/// </summary>
		protected BLL.OrderGoodsEntitysManager ogem = new BLL.OrderGoodsEntitysManager();
		/// <summary>
		/// Resolves the specification name and value pairs of one purchased goods entity, which
		/// OrderBind appends to the item name in brackets.
		/// </summary>
		protected BLL.GoodsEntitysSpecificationsManager gesm = new BLL.GoodsEntitysSpecificationsManager();
		/// <summary>
		/// Gallery lookup by goods id; only the first returned image's thumbImg and imgAlt are
		/// displayed for each item.
		/// </summary>
		protected BLL.GoodGalleryManager ggm = new BLL.GoodGalleryManager();


		/// <summary>
		/// Redirects when the session has no "user" entry. The ru parameter is the path and query
		/// with every "aspx" replaced by "html", so /cn/member_center/order_info.aspx?orderNo=1
		/// becomes /cn/member_center/order_info.html?orderNo=1.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			if( System.Web.HttpContext.Current.Session["user"] == null )
				Response.Redirect("/cn/web_login.html?ru=" + System.Web.HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
		}

		/// <summary>
		/// 订单绑定
		/// </summary>
		protected StringBuilder OrderBind()
		{
			// The builder stays empty when there is no orderNo query value, when no order matches,
			// or when the order's orderUser differs from the session user's Id. Callers receive
			// the StringBuilder itself, not a string.
			StringBuilder orderInfo = new StringBuilder();
			// Any exception in the body is caught below, and the markup appended before the
			// failure is returned. Examples are a Convert call on a DBNull column, or a null
			// session user in the ownership test.
			try
			{
				//订单绑定
				if( Request.QueryString["orderNo"] != null )
				{
					DataTable orderDR = om.GetOrderInfoByOrderNo(Request.QueryString["orderNo"]);
					// Rows.Count is tested first, so Rows[0] is never read from an empty table.
					// The `as` cast yields null when the session entry is missing or of another
					// type, and reading Id on it then throws into the catch.
					if( orderDR.Rows.Count > 0 && Convert.ToInt32(orderDR.Rows[0]["orderUser"]) == (Session["user"] as Models.User).Id )
					{
						// Only the first row is used, even if the lookup returns more than one.
						DataRow orderRow = orderDR.Rows[0];
						orderInfo.AppendLine("<div>");
						orderInfo.AppendLine("<h6>订单状态 [订单编号：" + orderRow["orderNo"] + "]</h6>");
						//订单状态
						switch( Convert.ToInt32(orderRow["orderStatus"]) )
						{
							// Status codes 0 to 4 each write one line. Any other code writes no
							// status line, and the tables below still render.
							case 0:
								orderInfo.AppendLine("<p>等待订单处理</p>");
								break;
							case 1:
								orderInfo.AppendLine("<p>订单已确认</p>");
								break;
							case 2:
								orderInfo.AppendLine("<p>订单已取消</p>");
								break;
							case 3:
								orderInfo.AppendLine("<p>订单无效</p>");
								break;
							case 4:
								orderInfo.AppendLine("<p>订单已退货</p>");
								break;
						}
						//支付状态
						if( Convert.ToInt32(orderRow["orderStatus"]) == 0 || Convert.ToInt32(orderRow["orderStatus"]) == 1 )
						{
							// Payment, delivery and bank details appear only for status 0 or 1. An
							// order whose payment is "货到付款" (cash on delivery) gets only a paid or
							// unpaid text, with no pay or cancel buttons and no hidden fields.
							if( orderRow["payment"].ToString() == "货到付款" )
								orderInfo.AppendLine("<p>" + (Convert.ToInt32(orderRow["payStatus"]) == 0 ? "您尚未完成订单支付" : "订单支付完成") + "</p>");
							else
							{
								// For any other payment value, an unpaid order gets pay and cancel
								// buttons. The cancel button passes a confirmation text and the
								// order_cancel.ashx URL carrying this order number to the
								// client-side confirmMessage function.
								orderInfo.AppendLine("<p>" + (Convert.ToInt32(orderRow["payStatus"]) == 0 ? "您尚未完成订单支付<input id=\"btnOrderPay\" type=\"button\" class=\"submit_btn\" value=\"立即支付\" /><input id=\"btnOrderCancel\" type=\"button\" class=\"submit_btn\" value=\"取消订单\" onclick=\"confirmMessage('您确定要取消订单吗？','/cn/member_center/order_cancel.ashx?orderNo=" + orderRow["orderNo"] + "');\" />" : "订单支付完成") + "</p>");
								// These hidden fields carry the order number and payment value.
								// They are written for every order in status 0 or 1 that is not
								// cash on delivery, whether paid or not.
								orderInfo.AppendLine("<input id=\"hdfOrderNo\" type=\"hidden\" value=\"" + orderRow["orderNo"] + "\" />");
								orderInfo.AppendLine("<input id=\"hdfPayment\" type=\"hidden\" value=\"" + orderRow["payment"] + "\" />");
							}
							//配送状态
							switch( Convert.ToInt32(orderRow["deliveryStatus"]) )
							{
								// Delivery status 0, 1 and 2 each write a line: 1 adds a
								// confirm-receipt button, and 2 links to the comment page for this
								// order number. Other values write nothing.
								case 0:
									orderInfo.AppendLine("<p>未发货</p>");
									break;
								case 1:
									orderInfo.AppendLine("<p>已发货<input id=\"btnConfirm\" type=\"button\" class=\"submit_btn\" value=\"确认收货\" /></p>");
									break;
								case 2:
									orderInfo.AppendLine("<p>已收货<br /><a href=\"/cn/goods_comment.html?orderNo=" + orderRow["orderNo"] + "\">商品评价</a></p>");
									break;
							}
							//支付银行
							if( Convert.ToInt32(orderRow["payStatus"]) == 0 )
							{
								// The channel table depends only on payStatus being 0 within
								// status 0 or 1, so an unpaid cash-on-delivery order also shows
								// it.
								orderInfo.AppendLine("<table class=\"firsttable\">");
								orderInfo.AppendLine("<tr>");
								orderInfo.AppendLine("<th colspan=\"4\">支付方式</th>");
								orderInfo.AppendLine("</tr>");
								orderInfo.AppendLine("<tr>");
								// Every radio shares the name pay_bank, so the browser submits at
								// most one choice. A radio is pre-checked only when its value
								// equals the stored payBank exactly, so no radio is checked when
								// payBank matches none. TemplateCssLoad is called afresh for each
								// image to get the path prefix.
								orderInfo.AppendLine("<td colspan=\"4\"><input type=\"radio\" name=\"pay_bank\" value=\"directPay\" " + (orderRow["payBank"].ToString() == "directPay" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/alipay_1.gif\" alt=\"支付宝\" /></td>");
								orderInfo.AppendLine("</tr>");
								orderInfo.AppendLine("<tr>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"ICBCB2C\" " + (orderRow["payBank"].ToString() == "ICBCB2C" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/ICBC_OUT.gif\" alt=\"中国工商银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CMB\" " + (orderRow["payBank"].ToString() == "CMB" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/CMB_OUT.gif\" alt=\"招商银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CCB\" " + (orderRow["payBank"].ToString() == "CCB" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/CCB_OUT.gif\" alt=\"中国建设银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"BOCB2C\" " + (orderRow["payBank"].ToString() == "BOCB2C" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/BOC_OUT.gif\" alt=\"中国银行\" /></td>");
								orderInfo.AppendLine("</tr>");
								orderInfo.AppendLine("<tr>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"ABC\" " + (orderRow["payBank"].ToString() == "ABC" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/ABC_OUT.gif\" alt=\"中国农业银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"COMM\" " + (orderRow["payBank"].ToString() == "COMM" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/COMM_OUT.gif\" alt=\"交通银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"SPDB\" " + (orderRow["payBank"].ToString() == "SPDB" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/SPDB_OUT.gif\" alt=\"浦发银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"GDB\" " + (orderRow["payBank"].ToString() == "GDB" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/GDB_OUT.gif\" alt=\"广东发展银行\" /></td>");
								orderInfo.AppendLine("</tr>");
								orderInfo.AppendLine("<tr>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CITIC\" " + (orderRow["payBank"].ToString() == "CITIC" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/CITIC_OUT.gif\" alt=\"中信银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CEBBANK\" " + (orderRow["payBank"].ToString() == "CEBBANK" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/CEB_OUT.gif\" alt=\"中国光大银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CIB\" " + (orderRow["payBank"].ToString() == "CIB" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/CIB_OUT.gif\" alt=\"兴业银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"SDB\" " + (orderRow["payBank"].ToString() == "SDB" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/SDB_OUT.gif\" alt=\"深圳发展银行\" /></td>");
								orderInfo.AppendLine("</tr>");
								orderInfo.AppendLine("<tr>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CMBC\" " + (orderRow["payBank"].ToString() == "CMBC" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/CMBC_OUT.gif\" alt=\"中国民生银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"HZCBB2C\" " + (orderRow["payBank"].ToString() == "HZCBB2C" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/HZCB_OUT.gif\" alt=\"杭州银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"SHBANK\" " + (orderRow["payBank"].ToString() == "SHBANK" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/SHBANK_OUT.gif\" alt=\"上海银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"NBBANK\" " + (orderRow["payBank"].ToString() == "NBBANK" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/NBBANK_OUT.gif\" alt=\"宁波银行\" /></td>");
								orderInfo.AppendLine("</tr>");
								orderInfo.AppendLine("<tr>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"SPABANK\" " + (orderRow["payBank"].ToString() == "SPABANK" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/SPABANK_OUT.gif\" alt=\"平安银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"BJRCB\" " + (orderRow["payBank"].ToString() == "BJRCB" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/BJRCB_OUT.gif\" alt=\"北京农村商业银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"ICBCBTB\" " + (orderRow["payBank"].ToString() == "ICBCBTB" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/ENV_ICBC_OUT.gif\" alt=\"中国工商银行(企业)\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"CCBBTB\" " + (orderRow["payBank"].ToString() == "CCBBTB" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/ENV_CCB_OUT.gif\" alt=\"中国建设银行(企业)\" /></td>");
								orderInfo.AppendLine("</tr>");
								orderInfo.AppendLine("<tr>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"SPDBB2B\" " + (orderRow["payBank"].ToString() == "SPDBB2B" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/ENV_SPDB_OUT.gif\" alt=\"浦发银行(企业)\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"ABCBTB\" " + (orderRow["payBank"].ToString() == "ABCBTB" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/ENV_ABC_OUT.gif\" alt=\"中国农业银行(企业)\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"fdb101\" " + (orderRow["payBank"].ToString() == "fdb101" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/FDB_OUT.gif\" alt=\"富滇银行\" /></td>");
								orderInfo.AppendLine("<td><input type=\"radio\" name=\"pay_bank\" value=\"PSBC-DEBIT\" " + (orderRow["payBank"].ToString() == "PSBC-DEBIT" ? "checked=\"checked\"" : "") + " /><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/PSBC_OUT.gif\" alt=\"中国邮政储蓄银行\" /></td>");
								orderInfo.AppendLine("</tr>");
								orderInfo.AppendLine("<tr>");
								orderInfo.AppendLine("<td colspan=\"4\">");
								// The last choice uses "预存款" (prepaid balance) as both the value
								// and the label, and has no image.
								orderInfo.AppendLine("<input type=\"radio\" name=\"pay_bank\" value=\"预存款\" " + (orderRow["payBank"].ToString() == "预存款" ? "checked=\"checked\"" : "") + " />预存款</td>");
								orderInfo.AppendLine("</tr>");
								orderInfo.AppendLine("</table>");
							}
						}
						// Closes the status block for every owned order, so the consignee, payment
						// and goods tables below appear whatever the status.
						orderInfo.AppendLine("</div>");
						//收货信息
						orderInfo.AppendLine("<table>");
						orderInfo.AppendLine("<tr>");
						orderInfo.AppendLine("<th colspan=\"4\">收货信息</th>");
						orderInfo.AppendLine("</tr>");
						orderInfo.AppendLine("<tr>");
						orderInfo.AppendLine("<td><strong>收货人姓名：</strong></td>");
						orderInfo.AppendLine("<td>" + orderRow["consignee"] + "</td>");
						orderInfo.AppendLine("<td><strong>收货地区：</strong></td>");
						// A region without a comma is shown as stored. Otherwise its first two
						// comma-separated parts are joined with no separator: "A,B,C" shows "AB",
						// and "A," shows "A". Any part after the second is dropped.
						orderInfo.AppendLine("<td>" + (orderRow["region"].ToString().IndexOf(",") == -1 ? orderRow["region"] : (orderRow["region"].ToString().Split(',').GetValue(0).ToString() + orderRow["region"].ToString().Split(',').GetValue(1).ToString())) + "</td>");
						orderInfo.AppendLine("</tr>");
						orderInfo.AppendLine("<tr>");
						orderInfo.AppendLine("<td><strong>详细地址：</strong></td>");
						orderInfo.AppendLine("<td>" + orderRow["address"] + "</td>");
						orderInfo.AppendLine("<td><strong>邮政编码：</strong></td>");
						orderInfo.AppendLine("<td>" + orderRow["zipCode"] + "</td>");
						orderInfo.AppendLine("</tr>");
						orderInfo.AppendLine("<tr>");
						orderInfo.AppendLine("<td><strong>联系电话：</strong></td>");
						orderInfo.AppendLine("<td>" + orderRow["telephone"] + "</td>");
						orderInfo.AppendLine("<td><strong>手机号码：</strong></td>");
						orderInfo.AppendLine("<td>" + orderRow["mobile"] + "</td>");
						orderInfo.AppendLine("</tr>");
						orderInfo.AppendLine("<tr>");
						orderInfo.AppendLine("<td colspan=\"1\"><strong>订单附言：</strong></td>");
						orderInfo.AppendLine("<td colspan=\"3\">" + orderRow["postscript"] + "</td>");
						orderInfo.AppendLine("</tr>");
                        orderInfo.AppendLine("<tr>");
                        orderInfo.AppendLine("<td colspan=\"1\"><strong>订单备注：</strong></td>");
                        orderInfo.AppendLine("<td colspan=\"3\">" + orderRow["orderRemark"] + "</td>");
                        orderInfo.AppendLine("</tr>");
						orderInfo.AppendLine("</table>");
						//支付信息
						orderInfo.AppendLine("<table>");
						orderInfo.AppendLine("<tr>");
						orderInfo.AppendLine("<th colspan=\"4\">支付信息</th>");
						orderInfo.AppendLine("</tr>");
						orderInfo.AppendLine("<tr>");
						orderInfo.AppendLine("<td><strong>配送方式：</strong></td>");
						orderInfo.AppendLine("<td>" + orderRow["deliveryWay"] + "</td>");
						orderInfo.AppendLine("<td><strong>支付方式：</strong></td>");
						orderInfo.AppendLine("<td>" + orderRow["payment"] + "</td>");
						orderInfo.AppendLine("</tr>");
						orderInfo.AppendLine("<tr>");
						orderInfo.AppendLine("<td><strong>配送费用：</strong></td>");
						// {0:C} formats with the current culture's currency symbol and decimals.
						// The same amounts are repeated in the totals line at the end.
						orderInfo.AppendLine("<td><em>" + string.Format("{0:C}", orderRow["deliveryMoney"]) + "</em></td>");
						orderInfo.AppendLine("<td><strong>订单金额：</strong></td>");
						orderInfo.AppendLine("<td><em>" + string.Format("{0:C}", orderRow["orderTotal"]) + "</em></td>");
						orderInfo.AppendLine("</tr>");
						orderInfo.AppendLine("<tr>");
						orderInfo.AppendLine("<td><strong>赠送积分：</strong></td>");
						orderInfo.AppendLine("<td colspan=\"3\"><em>" + orderRow["presentedIntegra"] + "</em></td>");
						orderInfo.AppendLine("</tr>");
						orderInfo.AppendLine("</table>");
						//商品信息
						DataTable ogDT = ogem.GetOrderGoodsEntitysByOrderNo(Request.QueryString["orderNo"]);
						orderInfo.AppendLine("<table>");
						orderInfo.AppendLine("<tr>");
						orderInfo.AppendLine("<th>商品图片</th>");
						orderInfo.AppendLine("<th>商品名称</th>");
						orderInfo.AppendLine("<th>购买价格</th>");
						orderInfo.AppendLine("<th>购买数量</th>");
						orderInfo.AppendLine("<th>小计</th>");
						orderInfo.AppendLine("</tr>");
						// An order with no line items produces a goods table that holds only its
						// header row.
						foreach( DataRow ogRow in ogDT.Rows )
						{
							orderInfo.AppendLine("<tr>");
							//商品图片
							DataTable ggDR = ggm.GetGoodGalleryByGoods(Convert.ToInt32(ogRow["gid"]));
							// Makes one gallery query per item. An item without gallery rows gets
							// an empty first cell.
							orderInfo.AppendLine("<td class=\"firsttd\">" + (ggDR.Rows.Count > 0 ? "<img src=\"" + ggDR.Rows[0]["thumbImg"] + "\" alt=\"" + ggDR.Rows[0]["imgAlt"] + "\" />" : "") + "</td>");
							string thisGoods = "";
							//商品名称
							thisGoods += ogRow["goodsName"];
							//检索规格信息
							DataTable gesDT = gesm.FrontDeskGetGoodsEntitysSpecificationsByGoodsEntitys(Convert.ToInt32(ogRow["goodsEntitys"]));
							// Brackets are added only when the entity has specifications, and
							// pairs after the first are separated by two non-breaking spaces. For
							// example, Color/Red and Size/L turn "Shirt" into
							// "Shirt[Color：Red&nbsp;&nbsp;Size：L]".
							if( gesDT.Rows.Count > 0 ) thisGoods += "[";
							for( int i = 0; i < gesDT.Rows.Count; i++ )
							{
								thisGoods += (i > 0 ? "&nbsp;&nbsp;" : "") + gesDT.Rows[i]["specificationsName"] + "：" + gesDT.Rows[i]["specificationsValueName"];
							}
							if( gesDT.Rows.Count > 0 ) thisGoods += "]";
							// The subtotal two cells later is computed as decimal price times
							// integer amount, for example 12.50 × 3 = 37.50, and then
							// currency-formatted.
							orderInfo.AppendLine("<td>" + thisGoods + "</td>");
							//商品价格
							orderInfo.AppendLine("<td>" + string.Format("{0:C}", ogRow["price"]) + "</td>");
							//商品数量
							orderInfo.AppendLine("<td>" + ogRow["amount"] + "</td>");
							//小计
							orderInfo.AppendLine("<td>" + string.Format("{0:C}", Convert.ToDecimal(ogRow["price"]) * Convert.ToInt32(ogRow["amount"])) + "</td>");
							orderInfo.AppendLine("</tr>");
						}
						// The closing totals come from the order row's goodsTotal, deliveryMoney
						// and orderTotal columns, not from the line-item subtotals computed above.
						orderInfo.AppendLine("</table>");
						//总金额
						orderInfo.AppendLine("<p>商品总金额：<strong>" + string.Format("{0:C}", orderRow["goodsTotal"]) + "</strong> 配送费用：<strong>" + string.Format("{0:C}", orderRow["deliveryMoney"]) + "</strong> 订单总金额：<strong>" + string.Format("{0:C}", orderRow["orderTotal"]) + "</strong></p>");
					}
				}
			}
			catch{ }
			// Also reached after a caught exception, in which case the fragment may stop partway,
			// for example inside an unclosed table.
			return orderInfo;
		}
	}
}
