<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.addwholesale" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加批发价格</title>
<script type="text/javascript">
function CheckSelect(b, a) { var l = document.getElementsByName("rankid"); for (var i = 0; i < l.length; i++) if (l[i].checked) return true; alert("请选择会员等级"); return false; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>添加批发价格</h2>
<p>商品：<input id="keyname" type="text" runat="server" />
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/search.gif" AlternateText="搜索" OnClick="ImageButton2_Click" />
<asp:DropDownList ID="proname" runat="server" /></p>
<p>会员等级：<asp:DataList ID="DataList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<ItemTemplate><label><input type="checkbox" name="rankid" value="<%# Eval("rankid") %>" /><%# Eval("rank") %></label></ItemTemplate>
</asp:DataList></p>
<p><asp:CheckBox ID="visible" runat="server" Text="显示" Checked="true" /></p>
<asp:DataList ID="DataList2" runat="server" RepeatLayout="Flow">
<ItemTemplate>数量 <%# Eval("nums") %>：价格 <%# Eval("prices") %><br /></ItemTemplate>
</asp:DataList>
<asp:Panel ID="Panel5" runat="server">
<p>数量 <input type="text" name="text" /> 价格 <input type="text" name="text1" /></p>
<p>数量 <input type="text" name="text" /> 价格 <input type="text" name="text1" /></p>
<p>数量 <input type="text" name="text" /> 价格 <input type="text" name="text1" /></p>
</asp:Panel>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
