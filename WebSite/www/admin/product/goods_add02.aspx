<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.goods_add02" %>
<%@ Register Assembly="CuteEditor" Namespace="CuteEditor" TagPrefix="CE" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品详细描述</title>
<script type="text/javascript">
function clicka() { return true; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>商品详细描述</h2>
<p><CE:Editor ID="WE_NewsContent" runat="server" /></p>
<p><CE:Editor ID="Editor1" runat="server" Visible="false" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
