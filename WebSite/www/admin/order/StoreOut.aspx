<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.order.StoreOut" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>出库单</title></head>
<body>
<h2>出库单</h2>
<form method="get" action="StoreOut.aspx">
<p>经销商编号：<input name="companyid" type="text" /> 卡号从：<input name="cardCodeFrom" type="text" /> 到：<input name="cardCodeTo" type="text" /> <input type="submit" value="查询" /></p>
</form>
<form id="form1" runat="server">
<p>经销商：<asp:Label ID="lblUtil" runat="server" /></p>
<table border="1">
<tr><th>序号</th><th>卡类别</th><th>面值</th><th>卡号</th><th>数量</th><th>备注</th></tr>
<%= carmsg %>
</table>
</form>
</body>
</html>
