<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.frend_link_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>友情链接</title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>友情链接</h2>
<p>
<input type="button" value="添加链接" onclick="location.href='frend_link.aspx?ot=ad';" />
<select id="selectFrendLink"><option value="linkName">链接名称</option><option value="linkUrl">链接地址</option></select>
<input id="txtKeyword" type="text" value="<%= Server.HtmlEncode(kw) %>" />
<select id="selectPageSize"><option>10</option><option selected="selected">20</option><option>50</option></select>
<input type="button" value="搜索" onclick="go({ t: document.getElementById('selectFrendLink').value, kw: document.getElementById('txtKeyword').value, ps: document.getElementById('selectPageSize').value, p: 1 });" />
</p>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'id', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'linkName', ot: <%= 1 - ot %> });">链接名称</a></th><th>链接地址</th><th>Logo</th><th><a href="javascript:go({ or: 'sortOrder', ot: <%= 1 - ot %> });">排序</a></th><th><a href="javascript:go({ or: 'createTime', ot: <%= 1 - ot %> });">添加时间</a></th><th>操作</th></tr>
<asp:Repeater ID="rptFrendLink" runat="server" OnItemCommand="rptFrendLink_ItemCommand">
<ItemTemplate>
<tr>
<td><input type="checkbox" name="Item" value="<%# Eval("id") %>" onclick="document.getElementById('btnDelete').disabled = false;" /></td>
<td><%# Eval("id") %></td>
<td><%# Eval("linkName") %></td>
<td><%# Eval("linkUrl") %></td>
<td><img src="<%# Eval("linkLogo") %>" alt="" height="30" /></td>
<td><%# Eval("sortOrder") %></td>
<td><%# Eval("createTime") %></td>
<td><a href="frend_link.aspx?ot=ed&id=<%# Eval("id") %>">编辑</a>
<asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的链接吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
