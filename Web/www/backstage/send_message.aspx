<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.send_message" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= GetTitle() %></title>
<script type="text/javascript">
function CheckUser() {
    if (BLL.UserManager.DetectionUser(document.getElementById("txtAddressee").value).value) { alert("该会员不存在！"); return false; }
    return true;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<h2><%= GetTitle() %></h2>
<table>
<tr><td>收件人：</td><td><input id="txtAddressee" type="text" maxlength="50" runat="server" required="required" /></td></tr>
<tr><td>标题：</td><td><input id="txtTitle" type="text" maxlength="200" runat="server" required="required" /></td></tr>
<tr><td>内容：</td><td><textarea id="txtaContent" rows="8" cols="60" runat="server"></textarea></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="发送" OnClick="btnSubmit_Click" OnClientClick="return CheckUser();" />
<input type="button" value="返回" onclick="<%= GetBcakLocation() %>" />
</form>
</body>
</html>
