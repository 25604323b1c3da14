<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.index" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/home_slides.ascx" TagName="home_slides" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/category_brand.ascx" TagName="category_brand" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/module_navigation.ascx" TagName="module_navigation" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/recommend_brand.ascx" TagName="recommend_brand" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/frend_link.ascx" TagName="frend_link" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/ipush.ascx" TagName="ipush" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= TitleBind() %></title><script src="/cn/shop.js"></script></head>
<body>
<uc1:header ID="Header1" runat="server" />
<%= SystemNoticeBind() %>
<uc1:home_slides ID="Home_slides1" runat="server" />
<uc1:category_brand ID="Category_brand1" runat="server" />
<%= CategoryRightAdBind() %>
<uc1:module_navigation ID="Module_navigation1" runat="server" />
<uc1:recommend_brand ID="Recommend_brand1" runat="server" />
<%= BrandBind() %>
<uc1:frend_link ID="Frend_link1" runat="server" />
<uc1:footer ID="Footer1" runat="server" />
<uc1:ipush ID="Ipush1" runat="server" />
</body>
</html>
