<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.order_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>订单列表</title>
<script type="text/javascript">
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
function bulk() {
    var ids = [], items = document.getElementsByName("Item");
    for (var i = 0; i < items.length; i++) if (items[i].checked) ids.push(items[i].value);
    if (ids.length > 0) location.href = "order_bulk.aspx?oId=" + ids.join(",");
}
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>订单列表</h2>
<table border="1">
<tr><th></th><th>编号</th><th>订单号</th><th>收货人</th><th>订单总额</th><th>支付状态</th><th>配送状态</th><th>订单状态</th><th>下单时间</th></tr>
<asp:Repeater ID="rptOrder" runat="server">
<ItemTemplate>
<tr>
<td><input type="checkbox" name="Item" value="<%# Eval("id") %>" /></td>
<td><%# Eval("id") %></td>
<td><a href="order.aspx?id=<%# Eval("id") %>&orderNo=<%# Eval("orderNo") %>"><%# Eval("orderNo") %></a></td>
<td><%# Eval("consignee") %></td>
<td><%# Eval("orderTotal") %></td>
<td><%# new string[] { "未付款", "已付款" }[Convert.ToInt32(Eval("payStatus"))] %></td>
<td><%# new string[] { "未发货", "已发货", "已收货" }[Convert.ToInt32(Eval("deliveryStatus"))] %></td>
<td><%# new string[] { "等待处理", "已确认", "已取消", "无效", "已退货" }[Convert.ToInt32(Eval("orderStatus"))] %></td>
<td><%# Eval("createTime") %></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<input type="button" value="批量修改选中" onclick="bulk();" />
<asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
