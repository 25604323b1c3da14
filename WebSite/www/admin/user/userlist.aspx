<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.user.userlist" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>管理员</title>
<script type="text/javascript">
function SelectAll(on) { var c = document.getElementById('GridView1').getElementsByTagName('input'); for (var i = 0; i < c.length; i++) if (c[i].type == 'checkbox') c[i].checked = on; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>管理员</h2>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="AdminId" AllowPaging="true" PageSize="20"
 OnPageIndexChanging="GridView1_PageIndexChanging" OnRowDataBound="GridView1_RowDataBound">
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /><asp:Label ID="labelt" runat="server" Visible="false" /></HeaderTemplate>
<ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /><asp:Label ID="labelt" runat="server" Text='<%# Eval("AdminId") %>' Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="AdminId" HeaderText="编号" />
<asp:BoundField DataField="AdminUser" HeaderText="用户名" />
<asp:TemplateField HeaderText="操作"><ItemTemplate><a href="userrule.aspx?uid=<%# Eval("AdminId") %>">分配权限</a>
<a href="userlist.aspx?action=del&amp;uid=<%# Eval("AdminId") %>" onclick="return confirm('确定删除吗？');">删除</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<p><asp:Button ID="Button1" runat="server" Text="删除选中" OnClick="Button1_Click" OnClientClick="return confirm('确定删除选中的管理员吗？');" /></p>
</form>
</body>
</html>
