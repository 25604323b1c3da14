<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.favourable" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>优惠活动</title></head>
<body>
</body>
</html>
