<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.article_type_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>文章分类</title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
function ShowDelete() { document.getElementById("btnDelete").disabled = false; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>文章分类</h2>
<p>
<input id="btnParentType" type="button" value="返回上级" onclick="location.href='<%= parentType %>';" />
<select id="selectType"><option value="typeName">分类名称</option><option value="keywords">关键词</option></select>
<input id="txtKeyword" type="text" value="<%= Server.HtmlEncode(kw) %>" />
<select id="selectPageSize"><option>10</option><option selected="selected">20</option><option>50</option></select>
<input type="button" value="搜索" onclick="go({ t: document.getElementById('selectType').value, kw: document.getElementById('txtKeyword').value, ps: document.getElementById('selectPageSize').value, p: 1 });" />
</p>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'typeIdentity', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'typeName', ot: <%= 1 - ot %> });">分类名称</a></th><th>上级分类</th><th><a href="javascript:go({ or: 'sortOrder', ot: <%= 1 - ot %> });">排序</a></th><th>显示</th><th><a href="javascript:go({ or: 'createTime', ot: <%= 1 - ot %> });">添加时间</a></th><th>操作</th></tr>
<asp:Repeater ID="rptArticleType" runat="server" OnItemCommand="rptArticleType_ItemCommand">
<ItemTemplate>
<tr>
<td><%# GetCheckBox(Eval("typeIdentity"), Eval("id")) %></td>
<td><%# Eval("typeIdentity") %></td>
<td><a href="article_type_list.aspx?pid=<%# Eval("id") %>"><%# Eval("typeName") %></a></td>
<td><%# GetParentType(Eval("parentId")) %></td>
<td><%# Eval("sortOrder") %></td>
<td><%# Convert.ToInt32(Eval("isShow")) == 1 ? "是" : "否" %></td>
<td><%# Eval("createTime") %></td>
<td><a href="article_list.aspx?atId=<%# Eval("id").ToString().ToUpper() %>">文章</a>
<span style="<%# DisplayArticleType(Eval("typeIdentity")) %>"><asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' Visible='<%# DisplayDeleteArticleType(Eval("typeIdentity")) %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></span></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的分类吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
