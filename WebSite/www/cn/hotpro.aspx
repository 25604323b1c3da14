<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.hotpro" %>
<%@ Register Assembly="CustomList" Namespace="CustomList" TagPrefix="cl" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="category" Src="category.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= content %></title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:category ID="category_1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<h3><%= content %></h3>
<form id="form1" runat="server">
<cl:CustomList ID="productsList" runat="server" RepeatColumns="4" OnItemDataBound="DataList1_ItemDataBound" OnPageChanged="PageChanged">
<ItemTemplate>
<a href='products_details.aspx?pid=<%# Eval("proid") %>&sid=<%= Server.UrlEncode(Request.QueryString["sid"]) %>'><asp:Image ID="Image1" runat="server" ImageUrl='<%# Eval("propic2") %>' Width="120" /></a><br />
<a href='products_details.aspx?pid=<%# Eval("proid") %>&sid=<%= Server.UrlEncode(Request.QueryString["sid"]) %>'><%# Eval("proname") %></a><br />
市场价：<asp:Label ID="Label1" runat="server" Text='<%# Eval("proprice3", "{0:f}") %>' /><br />
<%= sPriceName %><asp:Label ID="price" runat="server" Text='<%# Eval("proprice1", "{0:f}") %>' />
</ItemTemplate>
</cl:CustomList>
</form>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
