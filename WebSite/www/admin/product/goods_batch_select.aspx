<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.goods_batch_select" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品批量修改</title></head>
<body>
<form id="form1" runat="server">
<h2>商品批量修改</h2>
<p><asp:RadioButton ID="Radio1" runat="server" GroupName="select" Checked="true" Text="按列表选择商品" /></p>
<p><asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">所有分类</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="propinpai" runat="server"><asp:ListItem Value="0">所有品牌</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/search.gif" AlternateText="搜索" OnClick="ImageButton2_Click" /></p>
<table>
<tr>
<td><asp:ListBox ID="lbLeft" runat="server" SelectionMode="Multiple" Rows="10" /></td>
<td><asp:Button ID="btnToAllRight" runat="server" Text="&gt;&gt;" OnClick="btnToAllRight_Click" /><br />
<asp:Button ID="btnToRight" runat="server" Text="&gt;" OnClick="btnToRight_Click" /><br />
<asp:Button ID="btnToLeft" runat="server" Text="&lt;" OnClick="btnToLeft_Click" /><br />
<asp:Button ID="btnToAllLeft" runat="server" Text="&lt;&lt;" OnClick="btnToAllLeft_Click" /></td>
<td><asp:ListBox ID="lbRight" runat="server" SelectionMode="Multiple" Rows="10" /></td>
</tr>
</table>
<p><asp:RadioButton ID="Radio2" runat="server" GroupName="select" Text="按商品编号（每行一个）" /><br />
<asp:TextBox ID="cardcodes" runat="server" TextMode="MultiLine" /></p>
<p><asp:RadioButton ID="Radio3" runat="server" GroupName="action" Checked="true" Text="修改价格、库存、品牌" />
<asp:RadioButton ID="Radio4" runat="server" GroupName="action" Text="修改其它信息" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/next.gif" AlternateText="下一步" OnClick="ImageButton1_Click1" /></p>
</form>
</body>
</html>
