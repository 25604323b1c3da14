<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.products_detfrm2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>相关文章</title></head>
<body>
<ul><%= newsinfo %></ul>
</body>
</html>
