<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.card_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加礼品卡</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
