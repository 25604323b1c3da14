<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.left" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>菜单</title></head>
<body>
<form id="form1" runat="server">
<%= MenuBind() %>
<%= initializeBind() %>
<asp:Button ID="btnExit" runat="server" Text="退出" OnClick="btnExit_Click" />
</form>
</body>
</html>
