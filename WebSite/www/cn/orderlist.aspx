<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.orderlist" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="category" Src="category.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>订单查询</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:category ID="category_1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<form method="post" action="orderlist.aspx">
<p>订单编号：<input type="text" name="orderkey" /> <input type="submit" value="查询" /></p>
</form>
<table>
<tr><th>订单编号</th><th>状态</th><th>物流</th></tr>
<%= ordermsg %>
</table>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
