<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.goods_add04" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品相册</title>
<script type="text/javascript">
function clicka() { return true; }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>商品相册</h2>
<asp:DataList ID="DataList1" runat="server" RepeatLayout="Flow">
<ItemTemplate><p><%# Eval("picurl") %> <input type="text" name="content_<%# Eval("picid") %>" value="<%# Eval("content") %>" />
<a href="goods_add04.aspx?pid=<%# Eval("proid") %>&amp;picid=<%# Eval("picid") %>&amp;action=del">删除</a></p></ItemTemplate>
</asp:DataList>
<p>说明 <input type="text" name="text" /> 图片 <input type="file" name="file_1" /></p>
<p>说明 <input type="text" name="text" /> 图片 <input type="file" name="file_2" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
