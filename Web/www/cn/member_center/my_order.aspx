<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.member_center.my_order" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/top_ad.ascx" TagName="top_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/member_menu.ascx" TagName="member_menu" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的订单</title>
<script type="text/javascript">
function aConfirm(orderNo) {
    if (!confirm("您确定已收到货物吗？")) return;
    fetch("/cn/member_center/confirm_receiving1.ashx", { method: "POST", body: new URLSearchParams({ orderNo: orderNo }) })
        .then(function (r) { return r.text(); }).then(function (t) { if (t == "1") location.reload(); else alert("确认收货失败"); });
}
</script>
</head>
<body>
<uc1:header ID="Header1" runat="server" />
<uc1:top_ad ID="Top_ad1" runat="server" />
<uc1:member_menu ID="Member_menu1" runat="server" />
<h2>我的订单</h2>
<form method="get" action="my_order.html"><input type="text" name="orderNo" /> <input type="submit" value="查询订单" /></form>
<table border="1">
<tr><th>订单编号</th><th>订单商品</th><th>下单时间</th><th>订单金额</th><th>订单状态</th></tr>
<%= GetUserOrder() %>
</table>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
