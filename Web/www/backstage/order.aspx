<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.order" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>编辑订单</title>
<script type="text/javascript">
function selectIsExitItem(id, value) { var s = document.getElementById(id); if (s) s.value = value; }
function getCity(province) { Web.Old_App_Code.Region_ajax.GetCityByParentId(province, function (res) { document.getElementById("spanCity").innerHTML = res.value; }); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>编辑订单</h2>
<table border="1">
<tr><td>订单号：</td><td><span id="lblOrderNo" runat="server"></span></td><td>下单时间：</td><td><span id="lblCreateTime" runat="server"></span></td></tr>
<tr><td>商品总额：</td><td><span id="lblGoodsTotal" runat="server"></span></td><td>订单总额：</td><td><span id="lblOrderTotal" runat="server"></span></td></tr>
<tr><td>支付方式：</td><td><select id="selectPayment" runat="server"><option value="支付宝">支付宝</option><option value="PayPal">PayPal</option><option value="货到付款">货到付款</option></select></td>
<td>支付状态：</td><td><select id="selectPayStatus" runat="server"><option value="0">未付款</option><option value="1">已付款</option></select></td></tr>
<tr><td>配送方式：</td><td><select id="selectDeliveryWay" name="deliveryWay"><%= DeliveryWayBind() %></select></td>
<td>配送费用：</td><td><input id="txtDeliveryMoney" type="text" runat="server" /></td></tr>
<tr><td>配送状态：</td><td><select id="selectDeliveryStatus" runat="server"><option value="0">未发货</option><option value="1">已发货</option><option value="2">已收货</option></select></td>
<td>订单状态：</td><td><select id="selectOrderStatus" runat="server"><option value="0">等待处理</option><option value="1">已确认</option><option value="2">已取消</option><option value="3">无效</option><option value="4">已退货</option></select></td></tr>
<tr><td>赠送积分：</td><td><input id="txtPresentedIntegra" type="text" runat="server" /></td><td>订单附言：</td><td><span id="spanPostscript" runat="server"></span></td></tr>
<tr><td>订单备注：</td><td colspan="3"><span id="spOrderRemark" runat="server"></span></td></tr>
<tr><td>收货人：</td><td><input id="txtConsignee" type="text" runat="server" /></td><td>地区：</td><td><%= ProvincesBind() %><script type="text/javascript">document.getElementById("selectProvinces").onchange = function () { getCity(this.value); };</script></td></tr>
<tr><td>地址：</td><td><input id="txtAddress" type="text" runat="server" /></td><td>邮编：</td><td><input id="txtZipCode" type="text" runat="server" /></td></tr>
<tr><td>电话：</td><td><input id="txtTelephone" type="text" runat="server" /></td><td>手机：</td><td><input id="txtMobile" type="text" runat="server" /></td></tr>
</table>
<h3>订单商品</h3>
<table border="1">
<tr><th>序号</th><th>货号</th><th>商品名称</th><th>规格</th><th>单价</th><th>数量</th><th>小计</th></tr>
<asp:Repeater ID="rptOrderGoodsEntitys" runat="server" OnItemCommand="rptOrderGoodsEntitys_ItemCommand">
<ItemTemplate>
<tr>
<td><%# ((System.Data.DataRowView)Container.DataItem)["no."] %></td>
<td><%# Eval("goodsArtNo") %></td>
<td><a href="goods.aspx?id=<%# Eval("gId") %>"><%# Eval("goodsName") %></a></td>
<td><%# GetGoodsEntitysSpecifications(Eval("goodsEntitys")) %></td>
<td><%# Eval("price") %></td>
<td><%# Eval("amount") %></td>
<td><%# Eval("subtotal") %></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnSubmit1" runat="server" Text="确定" OnClick="btnSubmit_Click" />
<%= PrintBind() %>
<input type="button" value="返回" onclick="location.href='order_list.aspx';" />
</form>
</body>
</html>
