<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.member_center.index" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/member_menu.ascx" TagName="member_menu" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员中心</title></head>
<body>
<uc1:header ID="Header1" runat="server" />
<%= TopAdBind() %>
<uc1:member_menu ID="Member_menu1" runat="server" />
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
