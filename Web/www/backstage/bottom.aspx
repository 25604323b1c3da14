<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.bottom" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>底部</title></head>
<body>
<form id="form1" runat="server">
<p>网站管理后台</p>
</form>
</body>
</html>
