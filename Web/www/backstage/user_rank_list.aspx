<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.user_rank_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员等级</title>
<script type="text/javascript">
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>会员等级</h2>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'id', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'rankName', ot: <%= 1 - ot %> });">等级名称</a></th><th><a href="javascript:go({ or: 'points', ot: <%= 1 - ot %> });">积分</a></th><th><a href="javascript:go({ or: 'discount', ot: <%= 1 - ot %> });">折扣</a></th><th>默认等级</th><th>操作</th></tr>
<asp:Repeater ID="rptUserRank" runat="server" OnItemCommand="rptUserRank_ItemCommand">
<ItemTemplate>
<tr>
<td><input type="checkbox" name="Item" value="<%# Eval("id") %>" onclick="document.getElementById('btnDelete').disabled = false;" /></td>
<td><%# Eval("id") %></td>
<td><%# Eval("rankName") %></td>
<td><%# Eval("points") %></td>
<td><%# Eval("discount") %></td>
<td><%# Convert.ToInt32(Eval("isDefault")) == 1 ? "是" : "否" %></td>
<td><asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的会员等级吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
