<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.title.addnewsclass" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加文章分类</title>
<script type="text/javascript">
function SelectCheckBox(c, a) { if (!c) return; if (c.length == undefined) c.checked = a.checked; else for (var i = 0; i < c.length; i++) c[i].checked = a.checked; }
function CheckSelect(c) { return true; }
function open_menu(r) { r.style.display = r.style.display == "none" ? "" : "none"; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>添加文章分类</h2>
<table>
<tr id="cn" runat="server"><td>分类名称：</td><td><input id="classname" runat="server" type="text" /></td></tr>
<tr id="typecn" runat="server"><td>上级分类：</td><td><asp:DropDownList ID="typeid" runat="server" /></td></tr>
<tr><td>排序：</td><td><input id="classorder" runat="server" type="text" /></td></tr>
<tr><td>属性：</td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="显示" /> <asp:CheckBox ID="CheckBox2" runat="server" Text="头部导航" /></td></tr>
<tr><td>链接地址：</td><td><input id="classlink" runat="server" type="text" /></td></tr>
<tr><td>关键字：</td><td><input id="classkey" runat="server" type="text" /></td></tr>
<tr id="cnco" runat="server"><td>系统分类：</td><td><asp:CheckBox ID="CheckBox3" runat="server" /></td></tr>
</table>
<asp:Label ID="Label1" runat="server" />
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/update.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
