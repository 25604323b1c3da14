<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.delivery_way_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>配送方式列表</title>
<script type="text/javascript">
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>配送方式列表</h2>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'id', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'deliveryWayName', ot: <%= 1 - ot %> });">配送方式</a></th><th><a href="javascript:go({ or: 'logisticsCompanyName', ot: <%= 1 - ot %> });">默认物流公司</a></th><th><a href="javascript:go({ or: 'sortOrder', ot: <%= 1 - ot %> });">排序</a></th><th>操作</th></tr>
<asp:Repeater ID="rptDeliveryWay" runat="server" OnItemCommand="rptDeliveryWay_ItemCommand">
<ItemTemplate>
<tr>
<td><input type="checkbox" name="Item" value="<%# Eval("id") %>" onclick="document.getElementById('btnDelete').disabled = false;" /></td>
<td><%# Eval("id") %></td>
<td><%# Eval("deliveryWayName") %></td>
<td><%# Eval("logisticsCompanyName") %></td>
<td><%# Eval("sortOrder") %></td>
<td><asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的配送方式吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
