<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.mail_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>邮件服务器</title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>邮件服务器</h2>
<p>
<input type="button" value="添加邮件服务器" onclick="location.href='mail.aspx?ot=ad';" />
<select id="selectMail"><option value="fromAddress">发件地址</option><option value="fromName">发件人</option><option value="mailDomain">SMTP服务器</option><option value="mailServerUserName">用户名</option></select>
<input id="txtKeyword" type="text" value="<%= Server.HtmlEncode(kw) %>" />
<select id="selectPageSize"><option>10</option><option selected="selected">20</option><option>50</option></select>
<input type="button" value="搜索" onclick="go({ t: document.getElementById('selectMail').value, kw: document.getElementById('txtKeyword').value, ps: document.getElementById('selectPageSize').value, p: 1 });" />
</p>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'id', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'fromAddress', ot: <%= 1 - ot %> });">发件地址</a></th><th>发件人</th><th><a href="javascript:go({ or: 'mailDomain', ot: <%= 1 - ot %> });">SMTP服务器</a></th><th>端口</th><th>用户名</th><th><a href="javascript:go({ or: 'isEnabled', ot: <%= 1 - ot %> });">启用</a></th><th><a href="javascript:go({ or: 'createTime', ot: <%= 1 - ot %> });">添加时间</a></th><th>操作</th></tr>
<asp:Repeater ID="rptMail" runat="server" OnItemCommand="rptMail_ItemCommand">
<ItemTemplate>
<tr>
<td><input type="checkbox" name="Item" value="<%# Eval("id") %>" onclick="document.getElementById('btnDelete').disabled = false;" /></td>
<td><%# Eval("id") %></td>
<td><%# Eval("fromAddress") %></td>
<td><%# Eval("fromName") %></td>
<td><%# Eval("mailDomain") %></td>
<td><%# Eval("mailDomainPort") %></td>
<td><%# Eval("mailServerUserName") %></td>
<td><%# Convert.ToInt32(Eval("isEnabled")) == 1 ? "是" : "否" %></td>
<td><%# Eval("createTime") %></td>
<td><a href="mail.aspx?ot=ed&id=<%# Eval("id") %>">编辑</a>
<asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的邮件服务器吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
