<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.category" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品分类</title>
<script type="text/javascript">
function SelectCheckBox(l, c) { for (var i = 0; i < l.length; i++) l[i].checked = c.checked; }
function CheckSelect(l) { for (var i = 0; i < l.length; i++) if (l[i].checked) return true; alert("请选择分类"); return false; }
function open_menu(r) { r.style.display = r.style.display == "none" ? "" : "none"; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>商品分类</h2>
<p><a href="category_add.aspx">添加商品分类</a></p>
<asp:Label ID="Label1" runat="server" />
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/update.gif" AlternateText="更新排序" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
