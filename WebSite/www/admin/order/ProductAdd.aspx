<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.order.ProductAdd" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加商品</title></head>
<body>
<form id="form1" runat="server">
<h2>添加商品</h2>
<p>余额：<%= RemanantsAmount %></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCommand="GridView1_RowCommand">
<Columns>
<asp:HyperLinkField DataTextField="proid" HeaderText="编号" />
<asp:BoundField DataField="proname" HeaderText="商品" />
<asp:TemplateField HeaderText="价格"><ItemTemplate><asp:Label ID="lblAmount" runat="server" Text='<%# Eval("proprice1") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="数量"><ItemTemplate><asp:TextBox ID="txtNum" runat="server" Columns="3" Text="1" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><asp:LinkButton ID="lbtAdd" runat="server" CommandName="add" CommandArgument='<%# Container.DataItemIndex %>'>添加</asp:LinkButton></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
