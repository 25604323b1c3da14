<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.brand_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加商品品牌</title>
<script type="text/javascript">
function CheckFrm() { if (document.getElementById("pinpainame").value == "") { alert("请输入品牌名称"); return false; } return true; }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>添加商品品牌</h2>
<table>
<tr id="cn" runat="server"><td>品牌名称：</td><td><input id="pinpainame" type="text" runat="server" /></td></tr>
<tr><td>品牌网址：</td><td><input id="pinpaiurl" type="text" runat="server" /></td></tr>
<tr><td>品牌标志：</td><td><asp:TextBox ID="pinpailogo" runat="server" /> <input id="file1" type="file" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></td></tr>
<tr id="cnco" runat="server"><td>品牌介绍：</td><td><asp:TextBox ID="pinpaicontent" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>排序：</td><td><input id="pinpaiorder" type="text" runat="server" value="0" /></td></tr>
<tr><td></td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="显示" Checked="true" /> <asp:CheckBox ID="CheckBox2" runat="server" Text="最新" /></td></tr>
</table>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
