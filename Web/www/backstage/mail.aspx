<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.mail" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= GetTitle() %></title></head>
<body>
<form id="form1" runat="server">
<h2><%= GetTitle() %></h2>
<table>
<tr><td>发件地址：</td><td><input id="txtFromAddress" type="text" maxlength="100" runat="server" required="required" /></td></tr>
<tr><td>发件人：</td><td><input id="txtFromName" type="text" maxlength="100" runat="server" /></td></tr>
<tr><td>SMTP服务器：</td><td><input id="txtMailDomain" type="text" maxlength="100" runat="server" required="required" /></td></tr>
<tr><td>端口：</td><td><input id="txtMailDomainPort" type="text" maxlength="10" value="25" runat="server" /></td></tr>
<tr><td>用户名：</td><td><input id="txtMailServerUserName" type="text" maxlength="100" runat="server" /></td></tr>
<tr><td>密码：</td><td><input id="txtMailServerPassWord" type="password" maxlength="100" runat="server" /></td></tr>
<tr><td>是否启用：</td><td><input id="rdIsEnabled1" type="radio" name="isEnabled" value="1" runat="server" />是 <input id="rdIsEnabled0" type="radio" name="isEnabled" value="0" runat="server" />否</td></tr>
</table>
<input id="btnMailTest" type="button" value="测试邮件" onclick="document.getElementById('sendMail').style.display='block';this.style.display='none';" />
<div id="sendMail" style="display:none;">收件地址：<input id="txtMailTo" type="text" maxlength="100" runat="server" />
<asp:Button ID="btnSendMail" runat="server" Text="发送测试邮件" OnClick="btnSendMail_Click" /></div>
<asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
<input type="button" value="返回" onclick="location.href='mail_list.aspx';" />
</form>
</body>
</html>
