<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.user_list" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员列表</title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>会员列表</h2>
<p>
<input type="button" value="添加会员" onclick="location.href='user.aspx?ot=ad';" />
<select id="selectUser"><option value="userName">用户名</option><option value="email">邮箱</option><option value="rankName">会员等级</option></select>
<input id="txtKeyword" type="text" value="<%= Server.HtmlEncode(kw) %>" />
<select id="selectPageSize"><option>10</option><option selected="selected">20</option><option>50</option></select>
<input type="button" value="搜索" onclick="go({ t: document.getElementById('selectUser').value, kw: document.getElementById('txtKeyword').value, ps: document.getElementById('selectPageSize').value, p: 1 });" />
</p>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'id', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'userName', ot: <%= 1 - ot %> });">用户名</a></th><th>邮箱</th><th><a href="javascript:go({ or: 'rankName', ot: <%= 1 - ot %> });">会员等级</a></th><th><a href="javascript:go({ or: 'registerTime', ot: <%= 1 - ot %> });">注册时间</a></th><th>状态</th><th>操作</th></tr>
<asp:Repeater ID="rptUser" runat="server" OnItemCommand="rptUser_ItemCommand">
<ItemTemplate>
<tr>
<td><input type="checkbox" name="Item" value="<%# Eval("id") %>" onclick="document.getElementById('btnDelete').disabled = false;" /></td>
<td><%# Eval("id") %></td>
<td><%# Eval("userName") %></td>
<td><%# Eval("email") %></td>
<td><%# Eval("rankName") %></td>
<td><%# Eval("registerTime") %></td>
<td><%# Convert.ToInt32(Eval("state")) == 1 ? "正常" : "锁定" %></td>
<td><a href="user.aspx?ot=ed&id=<%# Eval("id") %>">编辑</a>
<asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的会员吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
