<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.user" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= GetTitle() %></title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
function $(s) { var e = document.querySelector(s); return { show: function () { e.style.display = ""; }, hide: function () { e.style.display = "none"; } }; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2><%= GetTitle() %></h2>
<table>
<tr><td>用户名：</td><td><input id="txtUserName" type="text" maxlength="50" runat="server" required="required" /></td></tr>
<tr><td>密码：</td><td><input id="txtUserPwd" type="password" maxlength="50" runat="server" /> 编辑时不填则不修改</td></tr>
<tr><td>邮箱：</td><td><input id="txtEmail" type="text" maxlength="100" runat="server" /></td></tr>
<tr><td>会员等级：</td><td><select id="selectUserRank" name="userRank"><%= UserRankBind() %></select></td></tr>
<tr><td>积分：</td><td><input id="txtPayPoints" type="text" maxlength="8" value="0" runat="server" /></td></tr>
<tr><td>余额：</td><td><input id="txtMoney" type="text" maxlength="12" value="0" runat="server" /></td></tr>
<tr><td>状态：</td><td><input id="rdState1" type="radio" name="state" value="1" runat="server" />正常 <input id="rdState0" type="radio" name="state" value="0" runat="server" />锁定</td></tr>
<tr id="trRegisterTime"><td>注册时间：</td><td><%= registerTime %></td></tr>
<tr id="trRegisterIP"><td>注册IP：</td><td><%= registerIP %></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
<input type="button" value="返回" onclick="location.href='user_list.aspx';" />
</form>
</body>
</html>
