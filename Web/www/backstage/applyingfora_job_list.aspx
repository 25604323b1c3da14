<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.applyingfora_job_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>应聘列表</title>
<script type="text/javascript">
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>应聘列表</h2>
<table border="1">
<tr><th>编号</th><th>姓名</th><th>年龄</th><th>性别</th><th>电话</th><th>邮箱</th><th>应聘时间</th><th>操作</th></tr>
<asp:Repeater ID="rptApplyingforaJob" runat="server" OnItemCommand="rptApplyingforaJob_ItemCommand">
<ItemTemplate>
<tr>
<td><%# Eval("id") %></td>
<td><a href="applyingfora_job.aspx?id=<%# Eval("id") %>&rid=<%# rid %>"><%# Server.HtmlEncode(Eval("name").ToString()) %></a></td>
<td><%# Eval("age") %></td>
<td><%# Convert.ToInt32(Eval("sex")) == 1 ? "男" : "女" %></td>
<td><%# Server.HtmlEncode(Eval("telphone").ToString()) %></td>
<td><%# Server.HtmlEncode(Eval("email").ToString()) %></td>
<td><%# Eval("createTime") %></td>
<td><asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<input type="button" value="返回" onclick="location.href='recruitment_list.aspx';" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
