<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.order_bulk" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>批量修改订单</title></head>
<body>
<form id="form1" runat="server">
<h2>批量修改订单</h2>
<table border="1">
<tr><td>订单号：</td><td><span id="lblOrderNo" runat="server"></span></td></tr>
<tr><td>支付状态：</td><td><select id="selectPayStatus" runat="server"><option value="-1">不修改</option><option value="0">未付款</option><option value="1">已付款</option></select></td></tr>
<tr><td>配送状态：</td><td><select id="selectDeliveryStatus" runat="server"><option value="-1">不修改</option><option value="0">未发货</option><option value="1">已发货</option><option value="2">已收货</option></select></td></tr>
<tr><td>订单状态：</td><td><select id="selectOrderStatus" runat="server"><option value="-1">不修改</option><option value="0">等待处理</option><option value="1">已确认</option><option value="2">已取消</option><option value="3">无效</option><option value="4">已退货</option></select></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="确定" OnClick="btnSubmit_Click" />
<input type="button" value="返回" onclick="location.href='order_list.aspx';" />
</form>
</body>
</html>
