<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.Bulletin" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>公告</title></head>
<body>
<form id="form1" runat="server">
<%= BulletinMsg %>
</form>
</body>
</html>
