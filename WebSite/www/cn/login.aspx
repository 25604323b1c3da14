<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.login" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员登录</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<%= sLoginMessage %>
<form method="post" action="userinfo.aspx?action=login">
<p>用户名：<input type="text" name="luser" /></p>
<p>密　码：<input type="password" name="lpas" /></p>
<p>验证码：<input type="text" name="lvalidate" /> <img src="../checkcode.aspx" alt="验证码" /></p>
<p><input type="submit" value="登录" /> <a href="forget.aspx">忘记密码</a></p>
</form>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
