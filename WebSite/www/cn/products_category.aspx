<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.products_category" %>
<%@ Register Assembly="CustomList" Namespace="CustomList" TagPrefix="cl" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="pinpai" Src="pinpai.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品分类</title></head>
<body>
<uc:head ID="head2" runat="server" />
<p><a href="index.aspx">首页</a><%= classnames %></p>
<h3><%= cname %></h3>
<ul><%= lclassname %><%= lclassnames %></ul>
<uc:pinpai ID="pinpai1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<form id="form1" runat="server">
<cl:CustomList ID="productsList" runat="server" RepeatColumns="4" OnItemDataBound="DataList1_ItemDataBound" OnPageChanged="PageChanged">
<ItemTemplate>
<a href='products_details.aspx?pid=<%# Eval("proid") %>'><asp:Image ID="Image1" runat="server" ImageUrl='<%# Eval("propic2") %>' Width="120" /></a><br />
<a href='products_details.aspx?pid=<%# Eval("proid") %>'><%# Eval("proname") %></a><br />
市场价：<asp:Label ID="Label1" runat="server" Text='<%# Eval("proprice3", "{0:f}") %>' /><br />
<%= SPriceName %><asp:Label ID="price" runat="server" Text='<%# Eval("proprice1", "{0:f}") %>' />
</ItemTemplate>
</cl:CustomList>
</form>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
