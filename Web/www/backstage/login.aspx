<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理员登录</title></head>
<body>
<form id="form1" runat="server">
<h1>管理员登录</h1>
<p>用户名：<input id="txtUserName" type="text" runat="server" /></p>
<p>密　码：<input id="txtUserPwd" type="password" runat="server" /></p>
<p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /></p>
</form>
</body>
</html>
