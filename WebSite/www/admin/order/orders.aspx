<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.order.orders" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>订单详情</title></head>
<body>
<form id="form1" runat="server">
<h2>订单详情</h2>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/prev.gif" AlternateText="上一个订单" OnClick="ImageButton1_Click" />
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/next.gif" AlternateText="下一个订单" OnClick="ImageButton2_Click" /></p>
<table>
<tr><td>订单号：</td><td><asp:Label ID="ordercode" runat="server" /></td><td>状态：</td><td><asp:Label ID="states" runat="server" /></td></tr>
<tr><td>下单人：</td><td><asp:Label ID="memberid" runat="server" /></td><td>下单时间：</td><td><asp:Label ID="ordertime" runat="server" /></td></tr>
<tr><td>支付方式：</td><td><asp:Label ID="pay" runat="server" /></td><td>支付：</td><td><asp:Label ID="lblCardCode" runat="server" /></td></tr>
<tr><td>备注：</td><td colspan="3"><asp:Label ID="orderno" runat="server" /></td></tr>
</table>
<h3>收货信息</h3>
<p>收货人：<asp:TextBox ID="txtCname" runat="server" />
送货日期：<asp:TextBox ID="txtSendTime" runat="server" /><br />
地址：<asp:TextBox ID="txtAddress" runat="server" Columns="60" /><br />
电话：<asp:TextBox ID="txtTel" runat="server" />
手机：<asp:TextBox ID="txtPhone" runat="server" />
<asp:Button ID="btnUpdateAddress" runat="server" Text="更新收货信息" OnClick="btnUpdateAddress_Click" /></p>
<h3>商品</h3>
<table border="1">
<tr><th>图片</th><th>商品</th><th>单价</th><th>数量</th><th>小计</th></tr>
<%= carmsg %>
</table>
<p>商品总额：<%= sumprice %> 元 + 支付费用：<%= payprice %> 元 + 运费：<%= shiprice %> 元 - 礼品卡：<%= cardprice %> 元 - 积分抵扣：<%= scoreprice %> 元 = 应付：<%= totalprice %> 元</p>
<table id="tbOperate" runat="server">
<tr><td>处理订单：<select id="states1" runat="server"><option value="0">新订单</option><option value="1">备货中</option><option value="2">已发货</option><option value="3">已完成</option><option value="5">已取消</option></select></td></tr>
<tr><td>处理说明：<asp:TextBox ID="contents" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td><asp:Button ID="Button1" runat="server" Text="确定" OnClick="Button1_Click" /></td></tr>
</table>
<table id="tblCompain" runat="server">
<tr><td>投诉类别：<asp:DropDownList ID="ddlCompainType" runat="server" /></td></tr>
<tr><td>投诉内容：<asp:TextBox ID="txtCompain" runat="server" TextMode="MultiLine" /> <asp:Button ID="btnCompain" runat="server" Text="保存投诉" OnClick="btnCompain_Click" /></td></tr>
<tr><td>处理结果：<asp:TextBox ID="txtProcess" runat="server" TextMode="MultiLine" /> <asp:Button ID="btnProcess" runat="server" Text="保存处理结果" OnClick="btnProcess_Click" /></td></tr>
</table>
</form>
</body>
</html>
