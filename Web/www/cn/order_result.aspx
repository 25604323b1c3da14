<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.order_result" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>订单提交成功</title></head>
<body>
<uc1:header ID="Header1" runat="server" />
<h6>订单已提交</h6>
<%= OrderBind() %>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
