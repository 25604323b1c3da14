<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.order.order_merge" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>合并订单</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
