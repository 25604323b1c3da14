<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.CardQuery" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>礼品卡查询</title></head>
<body>
<form id="form1" runat="server">
<h2>礼品卡查询</h2>
<p>卡号：<input id="cardcode" type="text" runat="server" />
<asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="../images/search.gif" AlternateText="查询" OnClick="ibtnSearch_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
<Columns>
<asp:BoundField DataField="CardCode" HeaderText="卡号" />
<asp:BoundField DataField="CardPrice" HeaderText="金额" />
<asp:BoundField DataField="states" HeaderText="状态" />
<asp:BoundField DataField="code" HeaderText="使用情况" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
