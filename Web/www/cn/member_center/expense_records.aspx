<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.member_center.expense_records" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/top_ad.ascx" TagName="top_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/member_menu.ascx" TagName="member_menu" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>消费记录</title></head>
<body>
<uc1:header ID="Header1" runat="server" />
<uc1:top_ad ID="Top_ad1" runat="server" />
<uc1:member_menu ID="Member_menu1" runat="server" />
<h2>消费记录</h2>
<table border="1">
<tr><th>订单编号</th><th>类型</th><th>金额</th><th>时间</th><th>备注</th></tr>
<asp:Repeater ID="rptExpenseRecords" runat="server">
<ItemTemplate>
<tr>
<td><%# Eval("orderNo") %></td>
<td><%# Convert.ToInt32(Eval("expenseType")) == 0 ? "充值" : "消费" %></td>
<td><%# Eval("expenseMoney") %></td>
<td><%# Eval("createTime") %></td>
<td><%# Eval("expenseRemark") %></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
