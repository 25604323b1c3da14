<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.account_pay" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimg" Src="leftimg.ascx" %>
<%@ Register TagPrefix="uc" TagName="category" Src="category.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>选择支付方式</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:leftimg ID="leftimg_1" runat="server" />
<uc:category ID="category_1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<form method="post" action="order.aspx">
<input type="hidden" name="action" value="add" />
<input type="hidden" name="TempType" value="<%= Server.HtmlEncode(Request.Form["TempType"]) %>" />
<input type="hidden" name="ordercode" value="<%= Server.HtmlEncode(Request.Form["ordercode"]) %>" />
<input type="hidden" name="carid" value="<%= carid %>" />
<input type="hidden" name="totalprice" value="<%= totalprice %>" />
<input type="hidden" name="totalscore" value="<%= totalscore %>" />
<input type="hidden" name="cardpaymoney" value="<%= cardprice %>" />
<input type="hidden" name="ship" value="<%= ship %>" />
<input type="hidden" name="cname" value="<%= cname %>" />
<input type="hidden" name="tel" value="<%= tel %>" />
<input type="hidden" name="phone" value="<%= phone %>" />
<input type="hidden" name="post" value="<%= post %>" />
<input type="hidden" name="email" value="<%= email %>" />
<input type="hidden" name="address" value="<%= address %>" />
<input type="hidden" name="content" value="<%= content %>" />
<input type="hidden" name="chk1" value="<%= Server.HtmlEncode(Request.Form["chk1"]) %>" />
<input type="hidden" name="cname1" value="<%= cname1 %>" />
<input type="hidden" name="tel1" value="<%= tel1 %>" />
<input type="hidden" name="phone1" value="<%= phone1 %>" />
<input type="hidden" name="post1" value="<%= post1 %>" />
<input type="hidden" name="email1" value="<%= email1 %>" />
<input type="hidden" name="address1" value="<%= address1 %>" />
<h3>订购人</h3>
<p>姓名：<%= cname %> 电话：<%= tel %> 手机：<%= phone %> 邮编：<%= post %><br />地址：<%= address %> E-Mail：<%= email %><br />备注：<%= content %></p>
<h3>收货人</h3>
<p>姓名：<%= cname1 %> 电话：<%= tel1 %> 手机：<%= phone1 %> 邮编：<%= post1 %><br />地址：<%= address1 %> E-Mail：<%= email1 %></p>
<p>商品总额：<%= totalprice %> 积分：<%= totalscore %></p>
<p><%= cardmsg %> <%= scoremsg %></p>
<p>送货时间：<input type="text" name="senddate" /></p>
<h3>支付方式</h3>
<table><%= payinfo %></table>
<p><input type="submit" value="提交订单" /></p>
</form>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
