<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.key_words_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>关键词</title>
<script type="text/javascript">
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>关键词</h2>
<p><input type="button" value="添加关键词" onclick="location.href='key_words.aspx?ot=ad';" /></p>
<table border="1">
<tr><th>编号</th><th>关键词</th><th>点击量</th><th>显示</th><th>操作</th></tr>
<asp:Repeater ID="rptKeyWords" runat="server" OnItemCommand="rptKeyWords_ItemCommand">
<ItemTemplate>
<tr>
<td><%# Eval("id") %></td>
<td><%# Server.HtmlEncode(Eval("keyWord").ToString()) %></td>
<td><%# Eval("clickCount") %></td>
<td><%# Convert.ToInt32(Eval("isShow")) == 1 ? "是" : "否" %></td>
<td><a href="key_words.aspx?ot=ed&id=<%# Eval("id") %>">编辑</a>
<asp:LinkButton ID="lbtnIsShow" runat="server" CommandName='<%# Convert.ToInt32(Eval("isShow")) == 1 ? "hide" : "show" %>' CommandArgument='<%# Eval("id") %>'><%# Convert.ToInt32(Eval("isShow")) == 1 ? "隐藏" : "显示" %></asp:LinkButton>
<asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
