<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.news" %>
<%@ Register Assembly="CustomList" Namespace="CustomList" TagPrefix="cl" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= classname %></title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<h3><%= classname %></h3>
<form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" />
<cl:CustomList ID="productsList" runat="server" OnPageChanged="PageChanged">
<ItemTemplate><a href='news_01.aspx?tid=<%# Eval("typeid") %>&amp;nid=<%# Eval("newsid") %>'><%# Eval("newsname") %></a> <%# Eval("updatetime", "{0:d}") %></ItemTemplate>
</cl:CustomList>
</form>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
