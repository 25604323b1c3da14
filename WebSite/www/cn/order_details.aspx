<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.order_details" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>订单详情</title></head>
<body>
<form id="form1" runat="server">
<p>订单编号：<asp:Label ID="ordercode" runat="server" /> 状态：<asp:Label ID="states" runat="server" /></p>
<p>订购人：<asp:Label ID="memberid" runat="server" /> 下单时间：<asp:Label ID="ordertime" runat="server" /></p>
<p>支付方式：<asp:Label ID="pay" runat="server" /> 礼品卡：<asp:Label ID="lblCardCode" runat="server" /></p>
<p>备注：<asp:Label ID="orderno" runat="server" /></p>
<p>收货人：<asp:Label ID="cname" runat="server" /> 送货时间：<asp:Label ID="sendTime" runat="server" /></p>
<p>地址：<asp:Label ID="caddress" runat="server" /> 邮编：<asp:Label ID="post" runat="server" /></p>
<p>电话：<asp:Label ID="tel" runat="server" /> 手机：<asp:Label ID="phone" runat="server" /></p>
<table>
<tr><th>图片</th><th>商品</th><th>单价</th><th>数量</th><th>小计</th></tr>
<%= carmsg %>
</table>
<p>商品总额：<%= sumprice %> 手续费：<%= payprice %> 运费：<%= shiprice %> 礼品卡支付：<%= cardprice %> 积分抵扣：<%= scoreprice %></p>
<p>应付金额：<%= totalprice %></p>
</form>
</body>
</html>
