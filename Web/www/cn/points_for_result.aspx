<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.points_for_result" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>积分兑换订单</title></head>
<body>
<uc1:header ID="Header1" runat="server" />
<%= OrderBind() %>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
