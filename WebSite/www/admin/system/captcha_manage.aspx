<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.system.captcha_manage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>验证码设置</title></head>
<body>
<form id="form1" runat="server">
<h2>验证码设置</h2>
<p><asp:Image ID="Image1" runat="server" ImageUrl="~/checkcode.aspx" AlternateText="验证码" /></p>
<table>
<tr><td>使用验证码：</td><td><asp:RadioButtonList ID="isvode" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>使用位置：</td><td><asp:CheckBox ID="vodename1" runat="server" Text="位置一" /> <asp:CheckBox ID="vodename2" runat="server" Text="位置二" /> <asp:CheckBox ID="vodename3" runat="server" Text="位置三" /> <asp:CheckBox ID="vodename4" runat="server" Text="位置四" /></td></tr>
<tr><td>图片宽：</td><td><input id="vodewidth" type="text" runat="server" /></td></tr>
<tr><td>图片高：</td><td><input id="vodeheight" type="text" runat="server" /></td></tr>
</table>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/save.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
