<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.custom_navigation_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>自定义导航</title>
<script type="text/javascript">
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>自定义导航</h2>
<p><input type="button" value="添加导航" onclick="location.href='custom_navigation.aspx?ot=ad';" /></p>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'id', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'title', ot: <%= 1 - ot %> });">导航名称</a></th><th><a href="javascript:go({ or: 'url', ot: <%= 1 - ot %> });">链接地址</a></th><th><a href="javascript:go({ or: 'sortOrder', ot: <%= 1 - ot %> });">排序</a></th><th><a href="javascript:go({ or: 'createTime', ot: <%= 1 - ot %> });">添加时间</a></th><th>操作</th></tr>
<asp:Repeater ID="rptNavigation" runat="server" OnItemCommand="rptNavigation_ItemCommand">
<ItemTemplate>
<tr>
<td><input type="checkbox" name="Item" value="<%# Eval("id") %>" onclick="document.getElementById('btnDelete').disabled = false;" /></td>
<td><%# Eval("id") %></td>
<td><%# Eval("title") %></td>
<td><%# Eval("url") %></td>
<td><%# Eval("sortOrder") %></td>
<td><%# Eval("createTime") %></td>
<td><a href="custom_navigation.aspx?ot=ed&id=<%# Eval("id") %>">编辑</a>
<asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的导航吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
