<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.shopping_cart" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的购物车</title><script src="/cn/shop.js"></script></head>
<body>
<uc1:header ID="Header1" runat="server" />
<table>
<tr><th>货号</th><th>图片</th><th>商品</th><th>会员价</th><th>数量</th><th>小计</th><th>操作</th></tr>
<%= ShoppingCartBind() %>
</table>
<%= ShoppingCartTotalBind() %>
<p><a href="/cn/index.html">继续购物</a> <a href="order_info.html">去结算</a></p>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
