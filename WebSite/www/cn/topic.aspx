<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.topic" %>
<%@ Register Assembly="CustomList" Namespace="CustomList" TagPrefix="cl" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>专题</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<div><%= content %></div>
<form id="form1" runat="server">
<cl:CustomList ID="productsList" runat="server" RepeatColumns="4" OnItemDataBound="DataList1_ItemDataBound" OnPageChanged="PageChanged">
<ItemTemplate>
<a href='products_details.aspx?pid=<%# Eval("proid") %>'><asp:Image ID="Image1" runat="server" ImageUrl='<%# Eval("propic2") %>' Width="120" /></a><br />
<a href='products_details.aspx?pid=<%# Eval("proid") %>'><%# Eval("proname") %></a><br />
<asp:Label ID="price" runat="server" Text='<%# Eval("proprice1", "{0:f}") %>' />
</ItemTemplate>
</cl:CustomList>
</form>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
