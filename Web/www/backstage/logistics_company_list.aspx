<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.logistics_company_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>物流公司列表</title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>物流公司列表</h2>
<p>
<select id="selectLogisticsCompany"><option value="logisticsCompanyName">公司名称</option><option value="logisticsCompanyUrl">公司网址</option></select>
<input id="txtKeyword" type="text" value="<%= Server.HtmlEncode(kw) %>" />
<select id="selectPageSize"><option>10</option><option selected="selected">20</option><option>50</option></select>
<input type="button" value="搜索" onclick="go({ t: document.getElementById('selectLogisticsCompany').value, kw: document.getElementById('txtKeyword').value, ps: document.getElementById('selectPageSize').value, p: 1 });" />
</p>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'id', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'logisticsCompanyName', ot: <%= 1 - ot %> });">公司名称</a></th><th>网址</th><th><a href="javascript:go({ or: 'sortOrder', ot: <%= 1 - ot %> });">排序</a></th><th>操作</th></tr>
<asp:Repeater ID="rptLogisticsCompany" runat="server" OnItemCommand="rptLogisticsCompany_ItemCommand">
<ItemTemplate>
<tr>
<td><input type="checkbox" name="Item" value="<%# Eval("id") %>" onclick="document.getElementById('btnDelete').disabled = false;" /></td>
<td><%# Eval("id") %></td>
<td><%# Eval("logisticsCompanyName") %></td>
<td><%# Eval("logisticsCompanyUrl") %></td>
<td><%# Eval("sortOrder") %></td>
<td><asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的物流公司吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
