<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.member_center.points_for_order_info" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/top_ad.ascx" TagName="top_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/member_menu.ascx" TagName="member_menu" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>积分兑换订单详情</title>
<script type="text/javascript">
document.addEventListener("click", function (e) {
    if (e.target.id != "btnConfirm" || !confirm("您确定已收到货物吗？")) return;
    fetch("/cn/member_center/points_for_confirm_receiving.ashx", { method: "POST", body: new URLSearchParams({ orderNo: document.getElementById("hdfOrderNo").value }) })
        .then(function (r) { return r.text(); }).then(function (t) { if (t == "1") location.reload(); else alert("确认收货失败"); });
});
</script>
</head>
<body>
<uc1:header ID="Header1" runat="server" />
<uc1:top_ad ID="Top_ad1" runat="server" />
<uc1:member_menu ID="Member_menu1" runat="server" />
<h2>积分兑换订单详情</h2>
<%= OrderBind() %>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
