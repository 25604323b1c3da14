<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.goods" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/top_ad.ascx" TagName="top_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>商品</title><meta name="keywords" content="<%= KeywordsBind() %>" /><meta name="description" content="<%= DescriptionBind() %>" /><script src="/cn/shop.js"></script></head>
<body>
<uc1:header ID="Header1" runat="server" />
<uc1:top_ad ID="Top_ad1" runat="server" />
<%= GoodGalleryBind() %>
<%= GoodsEntitysBind() %>
<%= SetSpecificationsValueList() %>
<%= GoodsDetailedBind() %>
<%= CategoryTopSellingBind() %>
<%= UserBrowseBind() %>
<%= RecentBrowseBoodsBind() %>
<uc1:footer ID="Footer1" runat="server" />
<script>goodsPage();</script>
</body>
</html>
