<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.tag_manage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>标签管理</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
