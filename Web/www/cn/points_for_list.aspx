<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.points_for_list" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>积分兑换</title><script src="/cn/shop.js"></script></head>
<body>
<uc1:header ID="Header1" runat="server" />
<%= PointsForBind() %>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
