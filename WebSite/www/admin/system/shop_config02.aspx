<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.system.shop_config02" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>基本设置</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>基本设置</h2>
<table>
<tr><td>ICP 备案号：</td><td><input id="shopicp1" type="text" runat="server" /></td></tr>
<tr><td>备案图标：</td><td><asp:TextBox ID="shopicp2" runat="server" /> <input id="file1" type="file" runat="server" /> <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></td></tr>
<tr><td>水印图片：</td><td><asp:TextBox ID="shopwaterfile" runat="server" /> <input id="file2" type="file" runat="server" /> <asp:Button ID="Button2" runat="server" Text="上传" OnClick="Button2_Click" /></td></tr>
<tr><td>水印：</td><td><asp:RadioButtonList ID="shopwater1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">不加</asp:ListItem><asp:ListItem Value="1">文字</asp:ListItem><asp:ListItem Value="2">图片</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>水印位置：</td><td><input id="shopwater2" type="text" runat="server" /></td></tr>
<tr><td>库存：</td><td><asp:RadioButtonList ID="shopku" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="0">不启用</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>默认库存：</td><td><input id="shopmoku" type="text" runat="server" /></td></tr>
<tr><td>价格比例：</td><td><input id="shoppricebi" type="text" runat="server" /></td></tr>
<tr><td>积分：</td><td><input id="shopscore1" type="text" runat="server" /> <input id="shopscore2" type="text" runat="server" /> <input id="shopscore3" type="text" runat="server" /></td></tr>
<tr><td>单位：</td><td><input id="shophou" type="text" runat="server" /></td></tr>
<tr><td>卡号前缀：</td><td><input id="cardhead" type="text" runat="server" /></td></tr>
<tr><td>显示图片：</td><td><asp:RadioButtonList ID="shopisfig" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>默认图片：</td><td><asp:TextBox ID="shopmopic" runat="server" /> <input id="file3" type="file" runat="server" /> <asp:Button ID="Button3" runat="server" Text="上传" OnClick="Button3_Click" /></td></tr>
<tr><td>浮动客服：</td><td><asp:RadioButtonList ID="shopisflower" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">不显示</asp:ListItem><asp:ListItem Value="1">样式一</asp:ListItem><asp:ListItem Value="2">样式二</asp:ListItem></asp:RadioButtonList>
<asp:RadioButtonList ID="shopisflower1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">左</asp:ListItem><asp:ListItem Value="1">右</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>客服信息：</td><td><asp:TextBox ID="shopmessage" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>统计代码：</td><td><asp:CheckBox ID="istotal1" runat="server" /> <asp:TextBox ID="total1" runat="server" /> <asp:CheckBox ID="istotal2" runat="server" /> <asp:TextBox ID="total2" runat="server" /> <asp:CheckBox ID="istotalpic" runat="server" Text="显示统计图标" /></td></tr>
<tr><td>行数：</td><td><input id="shophang" type="text" runat="server" /></td></tr>
<tr><td>会员积分：</td><td><input id="shopmemberscore" type="text" runat="server" /></td></tr>
<tr><td>时间：</td><td><asp:RadioButtonList ID="shoptntime" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>默认地区：</td><td><select id="shopmoarea" runat="server"><option></option></select></td></tr>
<tr><td>上传：</td><td><select id="shopupfile" runat="server"><option></option><option>0</option><option>1</option></select></td></tr>
<tr><td>物流：</td><td><asp:RadioButtonList ID="shopiswu" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>评论：</td><td><asp:RadioButtonList ID="shopproping" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>订单：</td><td><asp:RadioButtonList ID="shopisorder" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>商品颜色：</td><td><input id="shopprocolor" type="text" runat="server" /></td></tr>
<tr><td>Flash：</td><td><asp:TextBox ID="flash" runat="server" /> <input id="flashfile" type="file" runat="server" /> <asp:Button ID="Button5" runat="server" Text="上传" OnClick="Button4_Click" /></td></tr>
</table>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/save.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
