<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.order_info" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>填写订单</title><script src="/cn/shop.js"></script></head>
<body>
<uc1:header ID="Header1" runat="server" />
<h6>商品清单</h6>
<table>
<tr><th>货号</th><th>图片</th><th>商品</th><th>会员价</th><th>数量</th><th>小计</th></tr>
<%= ShoppingCartBind() %>
</table>
<%= ShoppingCartTotalBind() %>
<h6>收货地址：</h6>
<%= UserAddressBind() %>
<div id="newAddress">
<%= ProvincesBind() %>
<p>收货人：<input type="text" id="txtConsignee" /> 地址：<input type="text" id="txtAddress" /> 邮编：<input type="text" id="txtZipcode" /></p>
<p>手机：<input type="text" id="txtMobile" /> 电话：<input type="text" id="txtTelephone" /> <input type="button" value="保存地址" onclick="addUserAddress();" /></p>
</div>
<%= DeliveryWayBind() %>
<h6>支付方式：</h6>
<table><%= PaymentBind() %></table>
<%= PostscriptBind() %>
<p><input type="button" value="提交订单" onclick="submitOrder();" /><span id="spOrder"></span></p>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
