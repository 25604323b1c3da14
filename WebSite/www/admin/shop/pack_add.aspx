<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.pack_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加礼包</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
