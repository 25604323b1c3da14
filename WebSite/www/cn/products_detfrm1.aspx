<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.products_detfrm1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>相关商品</title></head>
<body>
<table><tr><%= proinfo %></tr></table>
</body>
</html>
