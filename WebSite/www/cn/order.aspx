<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.order" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimg" Src="leftimg.ascx" %>
<%@ Register TagPrefix="uc" TagName="category" Src="category.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>订单</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:leftimg ID="leftimg_1" runat="server" />
<uc:category ID="category_1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<h3>订单编号：<%= ocode %></h3>
<p>下单时间：<%= otime %></p>
<h3>订购人</h3>
<p><%= omsg %></p>
<h3>收货人</h3>
<p><%= omsg1 %></p>
<p>备注：<%= content1 %></p>
<h3>支付方式</h3>
<%= opay %>
<p>送货方式：<%= oship %></p>
<table>
<tr><th>图片</th><th>商品</th><th>单价</th><th>数量</th><th>小计</th></tr>
<%= carmsg %>
</table>
<table>
<tr><td>商品总额：<%= sumprice %></td></tr>
<tr><td><%= payDescription %></td></tr>
<tr><td>积分：<%= orderscore %></td></tr>
<tr><td id="tdTotal" runat="server">应付金额：</td><td id="tdTotalPrice" runat="server"><%= totalprice %></td></tr>
</table>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
