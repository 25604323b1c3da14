<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.system.navigatora_edit" %>
<%@ Register Assembly="CuteEditor" Namespace="CuteEditor" TagPrefix="CE" %>
<%@ Register TagPrefix="uc" TagName="languages" Src="../languages.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>栏目</title></head>
<body>
<form id="form1" runat="server">
<h2>栏目</h2>
<table>
<tr><td>语言：</td><td><uc:languages ID="languages1" runat="server" /></td></tr>
<tr><td>上级栏目：</td><td><asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">顶级栏目</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>栏目名称：</td><td><input id="classname" type="text" runat="server" /></td></tr>
<tr><td>链接地址：</td><td><input id="classlink" type="text" runat="server" /></td></tr>
<tr><td>排序：</td><td><input id="classorder" type="text" runat="server" value="0" /></td></tr>
<tr><td>位置：</td><td><select id="classpcs" runat="server"><option>其它</option><option>顶部</option><option>底部</option><option>顶部和底部</option></select></td></tr>
<tr><td></td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="显示" Checked="true" />
<asp:CheckBox ID="CheckBox2" runat="server" Text="头部" />
<asp:CheckBox ID="CheckBox3" runat="server" Text="系统栏目（不可移除）" /></td></tr>
<tr><td>内容：</td><td><CE:Editor ID="WE_NewsContent" runat="server" /></td></tr>
</table>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/save.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
