<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.recruitment_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>招聘信息</title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>招聘信息</h2>
<p>
<select id="selectRecruitment"><option value="jobTitle">职位名称</option><option value="workAddress">工作地点</option></select>
<input id="txtKeyword" type="text" value="<%= Server.HtmlEncode(kw) %>" />
<select id="selectPageSize"><option>10</option><option selected="selected">20</option><option>50</option></select>
<input type="button" value="搜索" onclick="go({ t: document.getElementById('selectRecruitment').value, kw: document.getElementById('txtKeyword').value, ps: document.getElementById('selectPageSize').value, p: 1 });" />
</p>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'id', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'jobTitle', ot: <%= 1 - ot %> });">职位名称</a></th><th>工作地点</th><th><a href="javascript:go({ or: 'recruitmentCount', ot: <%= 1 - ot %> });">人数</a></th><th><a href="javascript:go({ or: 'startDate', ot: <%= 1 - ot %> });">开始日期</a></th><th><a href="javascript:go({ or: 'endDate', ot: <%= 1 - ot %> });">结束日期</a></th><th>显示</th><th><a href="javascript:go({ or: 'createTime', ot: <%= 1 - ot %> });">添加时间</a></th><th>操作</th></tr>
<asp:Repeater ID="rptRecruitment" runat="server" OnItemCommand="rptRecruitment_ItemCommand">
<ItemTemplate>
<tr>
<td><input type="checkbox" name="Item" value="<%# Eval("id") %>" onclick="document.getElementById('btnDelete').disabled = false;" /></td>
<td><%# Eval("id") %></td>
<td><%# Eval("jobTitle") %></td>
<td><%# Eval("workAddress") %></td>
<td><%# Eval("recruitmentCount") %></td>
<td><%# Eval("startDate") %></td>
<td><%# Eval("endDate") %></td>
<td><%# Convert.ToInt32(Eval("isShow")) == 1 ? "是" : "否" %></td>
<td><%# Eval("createTime") %></td>
<td><a href="applyingfora_job_list.aspx?rid=<%# Eval("id") %>">应聘列表</a>
<asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的招聘信息吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
