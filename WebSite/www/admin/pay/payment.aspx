<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.pay.payment" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>支付方式</title></head>
<body>
<form id="form1" runat="server">
<h2>支付方式</h2>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
<Columns>
<asp:BoundField DataField="payname" HeaderText="名称" />
<asp:BoundField DataField="paycontent" HeaderText="说明" />
<asp:BoundField DataField="pay" HeaderText="手续费" />
<asp:BoundField DataField="payauthor" HeaderText="类型" />
<asp:TemplateField><ItemTemplate></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="flag" />
<asp:BoundField DataField="payid" />
<asp:TemplateField HeaderText="操作"><ItemTemplate><a href="payment.aspx?action=install&amp;pid=<%# Eval("payid") %>">安装</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
