<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.ProfessionArea" %>
<%@ Register Assembly="CustomList" Namespace="CustomList" TagPrefix="cl" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="category" Src="category.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>礼品卡专区</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:category ID="category_1" runat="server" />
<%= sLoginMessage %>
<form id="form1" runat="server">
<div id="divLogin" runat="server">
<p>卡号：<asp:TextBox ID="txtCardCode" runat="server" /></p>
<p>密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
<p>验证码：<asp:TextBox ID="txtValidate" runat="server" /> <img src="../checkcode.aspx" alt="验证码" /></p>
<p><asp:Button ID="txtSubmit" runat="server" Text="登录专区" OnClick="txtSubmit_Click" /></p>
</div>
<p><asp:LinkButton ID="lbtnExit" runat="server" Text="退出礼品卡" OnClick="lbtnExit_Click" /></p>
<p><asp:Label ID="lblMoneyMessage" runat="server" /></p>
<cl:CustomList ID="productsList" runat="server" RepeatColumns="4" OnItemDataBound="productsList_ItemDataBound" OnPageChanged="PageChanged">
<ItemTemplate>
<a href='products_details.aspx?pid=<%# Eval("proid") %>&sid=2'><asp:Image ID="Image2" runat="server" ImageUrl='<%# Eval("propic2", "../uploadfile/product/{0}") %>' Width="120" /></a><br />
<a href='products_details.aspx?pid=<%# Eval("proid") %>&sid=2'><%# Eval("proname") %></a><br />
市场价：<asp:Label ID="Label1" runat="server" Text='<%# Eval("proprice3", "{0:f}") %>' /><br />
兑换价：<asp:Label ID="price" runat="server" Text='<%# Eval("proprice1", "{0:f}") %>' />
</ItemTemplate>
</cl:CustomList>
</form>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
