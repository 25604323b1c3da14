<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.category_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品分类</title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>商品分类</h2>
<p>
<input id="btnAdd" type="button" value="添加分类" onclick="location.href='category.aspx?ot=ad&pid=<%= pid %>';" />
<input id="btnParentType" type="button" value="返回上级" onclick="location.href='<%= parentType %>';" />
<select id="selectType"><option value="categoryName">分类名称</option><option value="keywords">关键词</option></select>
<input id="txtKeyword" type="text" value="<%= Server.HtmlEncode(kw) %>" />
<select id="selectPageSize"><option>10</option><option selected="selected">20</option><option>50</option></select>
<input type="button" value="搜索" onclick="go({ t: document.getElementById('selectType').value, kw: document.getElementById('txtKeyword').value, ps: document.getElementById('selectPageSize').value, p: 1 });" />
</p>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'categoryIdentity', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'categoryName', ot: <%= 1 - ot %> });">分类名称</a></th><th>上级分类</th><th><a href="javascript:go({ or: 'sortOrder', ot: <%= 1 - ot %> });">排序</a></th><th>显示</th><th>添加时间</th><th>操作</th></tr>
<asp:Repeater ID="rptCategory" runat="server" OnItemCommand="rptCategory_ItemCommand">
<ItemTemplate>
<tr>
<td><input type="checkbox" name="Item" value="<%# Eval("id") %>" onclick="document.getElementById('btnDelete').disabled = false;" /></td>
<td><%# Eval("categoryIdentity") %></td>
<td><a href="category_list.aspx?pid=<%# Eval("id") %>"><%# Eval("categoryName") %></a></td>
<td><%# GetParentType(Eval("parentId")) %></td>
<td><%# Eval("sortOrder") %></td>
<td><%# Convert.ToInt32(Eval("isShow")) == 1 ? "是" : "否" %></td>
<td><%# Eval("createTime") %></td>
<td><a href="category.aspx?ot=ed&id=<%# Eval("id") %>&pid=<%# Eval("parentId") %>">编辑</a>
<a href="category.aspx?ot=ad&pid=<%# Eval("id") %>">添加下级</a>
<asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的分类吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
