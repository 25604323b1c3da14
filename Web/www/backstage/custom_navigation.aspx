<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.custom_navigation" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= GetTitle() %></title></head>
<body>
<form id="form1" runat="server">
<h2><%= GetTitle() %></h2>
<table>
<tr><td>导航名称：</td><td><input id="txtTitle" type="text" maxlength="100" runat="server" required="required" /></td></tr>
<tr><td>链接地址：</td><td><input id="txtUrl" type="text" maxlength="200" runat="server" required="required" /></td></tr>
<tr><td>排序：</td><td><input id="txtSortOrder" type="text" maxlength="8" value="0" runat="server" /></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
<input type="button" value="返回" onclick="location.href='custom_navigation_list.aspx';" />
</form>
</body>
</html>
