<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.group_send_message" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>群发消息</title></head>
<body>
<form id="form1" runat="server">
<h2>群发消息</h2>
<table>
<tr><td>收件会员：</td><td><select id="selectUser" name="addUser" multiple="multiple" size="10" required="required"><%= UserBind() %></select></td></tr>
<tr><td>标题：</td><td><input id="txtTitle" type="text" maxlength="200" runat="server" required="required" /></td></tr>
<tr><td>内容：</td><td><textarea id="txtaContent" rows="8" cols="60" runat="server"></textarea></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="发送" OnClick="btnSubmit_Click" />
<input type="button" value="返回" onclick="<%= GetBcakLocation() %>" />
</form>
</body>
</html>
