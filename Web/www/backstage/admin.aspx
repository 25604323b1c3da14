<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.admin" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= GetTitle() %></title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
function CheckForm() {
    if (document.getElementById("txtUserPwd").value != document.getElementById("txtAgainUserPwd").value) { alert("两次输入的密码不一致！"); return false; }
    return true;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<h2><%= GetTitle() %></h2>
<table>
<tr><td>用户名：</td><td><input id="txtUserName" type="text" maxlength="50" runat="server" required="required" /></td></tr>
<tr><td>密码：</td><td><input id="txtUserPwd" type="password" maxlength="50" runat="server" /> 编辑时不填则不修改</td></tr>
<tr><td>确认密码：</td><td><input id="txtAgainUserPwd" type="password" maxlength="50" runat="server" /></td></tr>
<tr><td>邮箱：</td><td><input id="txtEmail" type="text" maxlength="100" runat="server" /></td></tr>
<tr><td>姓名：</td><td><input id="txtName" type="text" maxlength="50" runat="server" /></td></tr>
<tr><td>部门：</td><td><input id="txtDepart" type="text" maxlength="50" runat="server" /></td></tr>
<tr><td>管理员组：</td><td><select id="selectAdminGroup" name="adminGroup"><%= AdminGroupBind() %></select></td></tr>
<tr><td>状态：</td><td><input id="rdState1" type="radio" name="state" value="1" runat="server" />启用 <input id="rdState0" type="radio" name="state" value="0" runat="server" />禁用</td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" OnClientClick="return CheckForm();" />
<input type="button" value="返回" onclick="location.href='admin_list.aspx';" />
</form>
</body>
</html>
