<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.forget" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>找回密码</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<form id="forma" runat="server">
<p>用户名：<input type="text" name="usernamea" /></p>
<p><asp:Button ID="btnContinue" runat="server" Text="发送新密码" OnClick="btnContinue_Click" /></p>
</form>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
