<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.products_detfrm3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品配件</title></head>
<body>
<table><tr><%= peimsg %></tr></table>
</body>
</html>
