<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.system.Bulletin" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>网站公告</title></head>
<body>
<form id="form1" runat="server">
<h2>网站公告</h2>
<p><asp:TextBox ID="txtBody" runat="server" TextMode="MultiLine" Rows="10" Columns="80" /></p>
<p><asp:ImageButton ID="ibtnSave" runat="server" ImageUrl="../images/save.gif" AlternateText="保存" OnClick="ibtnSave_Click" /></p>
</form>
</body>
</html>
