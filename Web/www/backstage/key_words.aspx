<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.key_words" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= GetTitle() %></title></head>
<body>
<form id="form1" runat="server">
<h2><%= GetTitle() %></h2>
<table border="1">
<tr><td>关键词：</td><td><input id="txtKeyWord" type="text" runat="server" maxlength="50" required="required" /></td></tr>
<tr><td>点击量：</td><td><input id="txtClickCount" type="text" runat="server" value="0" maxlength="8" /></td></tr>
<tr><td>是否显示：</td><td><input id="rdIsShow1" type="radio" name="isShow" value="1" runat="server" />是 <input id="rdIsShow0" type="radio" name="isShow" value="0" runat="server" />否</td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="确定" OnClick="btnSubmit_Click" />
<input type="button" value="返回" onclick="location.href='key_words_list.aspx';" />
</form>
</body>
</html>
