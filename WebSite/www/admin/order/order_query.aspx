<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.order.order_query" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>订单查询</title></head>
<body>
<h2>订单查询</h2>
<form method="post" action="orderlist.aspx">
<p>订单号：<input name="ordercode" type="text" /></p>
<p>状态：<select name="states"><option value="0">新订单</option><option value="1">备货中</option><option value="2">已发货</option><option value="3">已完成</option><option value="5">已取消</option></select></p>
<p>下单人：<input name="cname" type="text" /></p>
<p>收货人：<input name="cname1" type="text" /></p>
<p>地址：<input name="address" type="text" /></p>
<p>邮编：<input name="post" type="text" /></p>
<p>电话：<input name="tel" type="text" /></p>
<p>手机：<input name="phone" type="text" /></p>
<p>配送方式：<select name="ship"><option value="0">全部</option><%= shipmsg %></select></p>
<p>支付方式：<select name="pay"><option value="0">全部</option><%= payinfo %></select></p>
<p><input type="submit" value="查询" /></p>
</form>
</body>
</html>
