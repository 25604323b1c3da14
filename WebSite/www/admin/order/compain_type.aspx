<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.order.compain_type" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>投诉类型</title></head>
<body>
<form id="form1" runat="server">
<h2>投诉类型</h2>
<asp:DataList ID="DataList1" runat="server">
<ItemTemplate><input type="text" name="content_<%# Eval("CompainId") %>" value="<%# Eval("CompainName") %>" />
<a href="compain_type.aspx?action=del&amp;mid=<%# Eval("CompainId") %>">删除</a></ItemTemplate>
</asp:DataList>
<asp:Panel ID="Panel5" runat="server">新类型：<input type="text" name="text" /> <input type="text" name="text" /></asp:Panel>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/update.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
