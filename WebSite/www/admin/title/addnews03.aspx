<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.title.addnews03" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>相关商品</title>
<script type="text/javascript">function clicka() { return true; }</script>
</head>
<body>
<form id="form1" runat="server">
<h2>相关商品</h2>
<p>商品分类：<asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">全部分类</asp:ListItem></asp:DropDownList>
名称/编号：<input id="keyname" runat="server" type="text" />
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/search.gif" AlternateText="搜索" OnClick="ImageButton2_Click" /></p>
<table><tr>
<td><asp:ListBox ID="lbLeft" runat="server" SelectionMode="Multiple" Rows="12" /></td>
<td><asp:Button ID="btnToAllRight" runat="server" Text="&gt;&gt;" OnClick="btnToAllRight_Click" /><br />
<asp:Button ID="btnToRight" runat="server" Text="&gt;" OnClick="btnToRight_Click" /><br />
<asp:Button ID="btnToLeft" runat="server" Text="&lt;" OnClick="btnToLeft_Click" /><br />
<asp:Button ID="btnToAllLeft" runat="server" Text="&lt;&lt;" OnClick="btnToAllLeft_Click" /></td>
<td><asp:ListBox ID="lbRight" runat="server" SelectionMode="Multiple" Rows="12" /></td>
</tr></table>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
