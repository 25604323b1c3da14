<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.bonus_add" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>添加红包</title></head>
<body>
</body>
</html>
