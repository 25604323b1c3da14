<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.member.member_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加会员</title></head>
<body>
<form id="form1" runat="server">
<h2>添加会员</h2>
<p>会员名：<input id="memberlogin" runat="server" type="text" /></p>
<p>电子邮件：<input id="email" runat="server" type="text" /></p>
<p>姓名：<input id="membername" runat="server" type="text" /></p>
<p>登录密码：<input id="password" runat="server" type="password" /></p>
<p>电话：<input id="tel1" runat="server" type="text" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="添加" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
