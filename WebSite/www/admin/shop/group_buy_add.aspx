<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.group_buy_add" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>添加团购</title></head>
<body>
</body>
</html>
