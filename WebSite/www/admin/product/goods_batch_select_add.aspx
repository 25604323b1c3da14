<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.goods_batch_select_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品批量修改</title></head>
<body>
<form id="form1" runat="server">
<h2>商品批量修改</h2>
<asp:Label ID="Labelcontent" runat="server" />
<p><asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
