<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.auction" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>拍卖</title></head>
<body>
</body>
</html>
