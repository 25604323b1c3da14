<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.goods_add03" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品其它信息</title>
<script type="text/javascript">
function clicka() { return true; }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>商品其它信息</h2>
<table>
<tr><td>重量：</td><td><input id="proweight1" type="text" runat="server" /> 体积：<input id="proweight2" type="text" runat="server" /></td></tr>
<tr><td>库存：</td><td><input id="proku1" type="text" runat="server" /> 库存警告：<input id="proku2" type="text" runat="server" /></td></tr>
<tr><td>推荐：</td><td><asp:CheckBox ID="proisnew1" runat="server" Text="热卖" /> <asp:CheckBox ID="proisnew2" runat="server" Text="专区" />
<asp:CheckBox ID="proisnew3" runat="server" Text="零售" /> <asp:CheckBox ID="proisnew4" runat="server" Text="会员" /></td></tr>
<tr><td>标记：</td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="标记1" /> <asp:CheckBox ID="CheckBox2" runat="server" Text="标记2" /> <asp:CheckBox ID="CheckBox3" runat="server" Text="标记3" />
<asp:CheckBox ID="CheckBox4" runat="server" Text="标记4" /> <asp:CheckBox ID="CheckBox5" runat="server" Text="标记5" /></td></tr>
<tr><td>上架：</td><td><asp:CheckBox ID="proisshow" runat="server" Text="上架" /> <asp:CheckBox ID="proisp" runat="server" Text="可购买" /></td></tr>
<tr><td>关键字：</td><td><input id="prokey" type="text" runat="server" /></td></tr>
<tr><td>备注：</td><td><asp:TextBox ID="promark" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>排序：</td><td><input id="proorder" type="text" runat="server" /></td></tr>
</table>
<h3>规格图片</h3>
<asp:DataList ID="DataList1" runat="server" RepeatLayout="Flow">
<ItemTemplate><p><%# Eval("spepic") %> <input type="text" name="content_<%# Eval("speid") %>" value="<%# Eval("spename") %>" />
<a href="goods_add03.aspx?pid=<%# Eval("proid") %>&amp;speid=<%# Eval("speid") %>&amp;action=del">删除</a></p></ItemTemplate>
</asp:DataList>
<p>名称 <input type="text" name="text" /> 图片 <input type="file" name="file_1" /></p>
<p>名称 <input type="text" name="text" /> 图片 <input type="file" name="file_2" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
