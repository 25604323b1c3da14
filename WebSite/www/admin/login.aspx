<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>管理员登录</title></head>
<body>
<form id="form1" runat="server">
<h1>管理员登录</h1>
<p>用户名：<asp:TextBox ID="txtName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="请输入用户名" /></p>
<p>密　码：<asp:TextBox ID="txtPwd" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPwd" ErrorMessage="请输入密码" /></p>
<p>验证码：<asp:TextBox ID="txtCheckCode" runat="server" />
<asp:Image ID="Image1" runat="server" ImageUrl="~/checkcode.aspx" AlternateText="验证码" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtCheckCode" ErrorMessage="请输入验证码" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/login.gif" AlternateText="登录" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
