<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.article_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>文章列表</title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
function ShowDelete() { document.getElementById("btnDelete").disabled = false; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>文章列表</h2>
<p>
<input type="button" value="添加文章" onclick="location.href='article.aspx?ot=ad&atId=<%= atId %>';" />
<select id="selectArticle"><option value="articleTilte">文章标题</option><option value="author">作者</option><option value="typeName">分类</option></select>
<input id="txtKeyword" type="text" value="<%= Server.HtmlEncode(kw) %>" />
<select id="selectPageSize"><option>10</option><option selected="selected">20</option><option>50</option></select>
<input type="button" value="搜索" onclick="go({ t: document.getElementById('selectArticle').value, kw: document.getElementById('txtKeyword').value, ps: document.getElementById('selectPageSize').value, p: 1 });" />
</p>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'id', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'articleTilte', ot: <%= 1 - ot %> });">文章标题</a></th><th>分类</th><th>作者</th><th><a href="javascript:go({ or: 'clickCount', ot: <%= 1 - ot %> });">点击</a></th><th>显示</th><th><a href="javascript:go({ or: 'createTime', ot: <%= 1 - ot %> });">添加时间</a></th><th>操作</th></tr>
<asp:Repeater ID="rptArticle" runat="server" OnItemCommand="rptArticle_ItemCommand">
<ItemTemplate>
<tr>
<td><%# GetCheckBox(Eval("id")) %></td>
<td><%# Eval("id") %></td>
<td><%# Eval("articleTilte") %></td>
<td><%# Eval("typeName") %></td>
<td><%# Eval("author") %></td>
<td><%# Eval("clickCount") %></td>
<td><%# Convert.ToInt32(Eval("isShow")) == 1 ? "是" : "否" %></td>
<td><%# Eval("createTime") %></td>
<td><a href="article.aspx?ot=ed&id=<%# Eval("id") %>&atId=<%# atId %>">编辑</a>
<asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' Visible='<%# DisplayDeleteArticle(Eval("id")) %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的文章吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
