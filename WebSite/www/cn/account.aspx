<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.account" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimg" Src="leftimg.ascx" %>
<%@ Register TagPrefix="uc" TagName="category" Src="category.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>购物车</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:leftimg ID="leftimg_1" runat="server" />
<uc:category ID="category_1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<h3>购物车</h3>
<table>
<tr><th>图片</th><th>商品</th><th>单价</th><th>数量</th><th>小计</th></tr>
<%= carmsg %>
</table>
<p>商品总额：<%= totalprice %> 积分：<%= totalscore %></p>
<% if (carid != "") { %>
<form method="post" action="account_pay.aspx">
<input type="hidden" name="TempType" value="<%= TempType %>" />
<input type="hidden" name="ordercode" value="<%= ordercode %>" />
<input type="hidden" name="carid" value="<%= carid %>" />
<input type="hidden" name="totalprice" value="<%= totalprice %>" />
<input type="hidden" name="totalscore" value="<%= totalscore %>" />
<h3>订购人</h3>
<p>姓名：<input type="text" name="cname" /> 电话：<input type="text" name="tel" /> 手机：<input type="text" name="phone" /></p>
<p>邮编：<input type="text" name="post" /> E-Mail：<input type="text" name="email" /></p>
<p>地址：<input type="text" name="address" size="50" /></p>
<p>备注：<textarea name="content"></textarea></p>
<input type="hidden" name="chk1" value="1" />
<h3>送货方式</h3>
<p><%= shipinfo %></p>
<h3>支付方式</h3>
<p><%= payinfo %></p>
<p><input type="submit" value="去结算" /></p>
</form>
<% } %>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
