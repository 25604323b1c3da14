<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.system.shop_config03" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商店设置</title></head>
<body>
<form id="form1" runat="server">
<h2>商店设置</h2>
<table>
<tr><td>首页关键字：</td><td><input id="shopindexkey" type="text" runat="server" /></td></tr>
<tr><td>日期格式：</td><td><input id="shopdate" type="text" runat="server" /></td></tr>
<tr><td>时间格式：</td><td><input id="shoptime" type="text" runat="server" /></td></tr>
<tr><td>货币符号：</td><td><input id="shophuobi" type="text" runat="server" /></td></tr>
<tr><td>商品小图 宽 × 高：</td><td><input id="shopwidth" type="text" runat="server" /> × <input id="shopheight" type="text" runat="server" /></td></tr>
<tr><td>商品大图 宽 × 高：</td><td><input id="shopwidth1" type="text" runat="server" /> × <input id="shopheight1" type="text" runat="server" /></td></tr>
<tr><td>显示数量：</td><td><input id="shoppainum" type="text" runat="server" /> <input id="shopoldnum" type="text" runat="server" /> <input id="shoppingnum" type="text" runat="server" /> <input id="shopxiannum" type="text" runat="server" /> <input id="shopnewsnum" type="text" runat="server" /> <input id="shoppronum" type="text" runat="server" /></td></tr>
<tr><td>价格显示：</td><td><asp:RadioButtonList ID="shoppriceze" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>每页商品数：</td><td><input id="shoppage" type="text" runat="server" /></td></tr>
<tr><td>默认排序：</td><td><asp:RadioButtonList ID="shopmoorder1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>proid</asp:ListItem><asp:ListItem>proprice1</asp:ListItem></asp:RadioButtonList>
<asp:RadioButtonList ID="shopmoorder2" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>desc</asp:ListItem><asp:ListItem>asc</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>显示友情链接：</td><td><asp:RadioButtonList ID="shopshowlink" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>显示语言：</td><td><asp:RadioButtonList ID="shopshowlang" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>商店开放：</td><td><asp:CheckBox ID="shopisopen" runat="server" /> <asp:TextBox ID="shopopeninfo" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>类型：</td><td><input id="shoptypes" type="text" runat="server" /></td></tr>
<tr><td>图片数：</td><td><input id="shoppicnum" type="text" runat="server" /></td></tr>
<tr><td>标题长度：</td><td><input id="shoptitleleg" type="text" runat="server" /></td></tr>
<tr><td>默认地区：</td><td><input id="shopcuntry1" type="text" runat="server" /> <input id="shopprovince1" type="text" runat="server" /> <input id="shopcity1" type="text" runat="server" /> <input id="shoparea1" type="text" runat="server" /></td></tr>
<tr><td>数量：</td><td><input id="shopnum2" type="text" runat="server" /></td></tr>
<tr><td>首页显示数量：</td><td><input id="homeshowpnum1" type="text" runat="server" /> <input id="homeshowpnum2" type="text" runat="server" /> <input id="homeshowpnum3" type="text" runat="server" /> <input id="homeshowpnum4" type="text" runat="server" /> <input id="homeshowpnum5" type="text" runat="server" /> <input id="homeshownnum" type="text" runat="server" /></td></tr>
</table>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/save.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
