<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.bonus_fa" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>发放红包</title></head>
<body>
</body>
</html>
