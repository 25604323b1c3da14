<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.pic1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品图片</title></head>
<body>
<form id="form1" runat="server">
<asp:Image ID="Image1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上一张" />
<asp:Button ID="Button2" runat="server" Text="下一张" />
</form>
</body>
</html>
