<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.link.link" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>友情链接</title>
<script type="text/javascript">
function boxes() { var r = [], c = document.getElementById('GridView1').getElementsByTagName('input'); for (var i = 0; i < c.length; i++) if (c[i].type == 'checkbox') r.push(c[i]); return r; }
function SelectAll(on) { var c = boxes(); for (var i = 1; i < c.length; i++) c[i].checked = on; }
function CheckSelect(need, action) { var c = boxes(); for (var i = 1; i < c.length; i++) if (c[i].checked) return action == 'del' ? confirm('确定删除选中的链接吗？') : true; alert('请选择链接！'); return false; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>友情链接</h2>
<p><a href="addlink.aspx">添加友情链接</a> 名称：<asp:TextBox ID="keyname" runat="server" /> <asp:Button ID="Button3" runat="server" Text="搜索" OnClick="Button3_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="linkid" AllowPaging="true" PageSize="20"
 OnPageIndexChanging="GridView1_PageIndexChanging" OnRowDataBound="GridView1_RowDataBound" OnRowDeleting="GridView1_RowDeleting">
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="linkname" HeaderText="网站名称" />
<asp:BoundField DataField="linkurl" HeaderText="网址" />
<asp:TemplateField HeaderText="排序"><ItemTemplate><asp:TextBox ID="TextBox1" runat="server" Text='<%# Eval("linkorder") %>' Columns="3" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="visible" HeaderText="显示" />
<asp:BoundField DataField="updatetime" HeaderText="更新时间" />
<asp:TemplateField HeaderText="操作"><ItemTemplate><a href="addlink.aspx?lid=<%# Eval("linkid") %>">编辑</a>
<asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<p><asp:Button ID="Button2" runat="server" Text="更新排序" OnClick="Button2_Click" /> <asp:Button ID="Button1" runat="server" Text="删除选中" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
