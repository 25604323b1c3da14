<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.system_notice" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>系统公告</title></head>
<body>
<form id="form1" runat="server">
<h2>系统公告</h2>
<table>
<tr><td>公告内容：</td><td><textarea id="txtaNoticeTitle" rows="4" cols="60" runat="server"></textarea></td></tr>
<tr><td>链接地址：</td><td><input id="txtUrl" type="text" maxlength="200" runat="server" /></td></tr>
<tr><td>是否显示：</td><td><input id="rdIsShow1" type="radio" name="isShow" value="1" runat="server" />是 <input id="rdIsShow0" type="radio" name="isShow" value="0" runat="server" />否</td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
