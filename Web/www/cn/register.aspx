<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.register1" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员登录 / 注册</title><script src="/cn/shop.js"></script></head>
<body>
<uc1:header ID="Header1" runat="server" />
<h6>会员登录</h6>
<p>用户名：<input id="txtLoginName" type="text" /></p>
<p>密　码：<input id="txtLoginPwd" type="password" /></p>
<p>验证码：<input id="txtLoginCode" type="text" maxlength="4" /><img src="/code.aspx?ml=login" alt="验证码" onclick="this.src = '/code.aspx?ml=login&a=' + Math.random();" /></p>
<p><input type="button" value="登录" onclick="memberLogin();" /><span id="spLogin"></span></p>
<h6>会员注册</h6>
<p>用户名：<input id="txtUserName" type="text" /></p>
<p>密　码：<input id="txtUserPwd" type="password" /></p>
<p>Email：<input id="txtEmail" type="text" /></p>
<p>验证码：<input id="txtCode" type="text" maxlength="4" /><img src="/code.aspx?r=register" alt="验证码" onclick="this.src = '/code.aspx?r=register&a=' + Math.random();" /></p>
<p><input type="button" value="注册" onclick="memberRegister();" /><span id="spRegister"></span></p>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
