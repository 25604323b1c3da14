<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.goodsprice" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品价格</title>
<script type="text/javascript">
function pricenum(b, p, v) { v.innerHTML = Math.round(b.value * (1 + p.value / 100)); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>商品价格</h2>
<p><asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">所有分类</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="propinpai" runat="server"><asp:ListItem Value="0">所有品牌</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/search.gif" AlternateText="搜索" OnClick="ImageButton2_Click" />
<a href="goodsprice1.aspx">按分类批量调价</a></p>
<table id="tables" runat="server" visible="false">
<tr><td><%= pronames %></td></tr>
<tr><td><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click1" /></td></tr>
</table>
</form>
</body>
</html>
