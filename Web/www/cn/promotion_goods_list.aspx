<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.promotion_goods_list" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/top_ad.ascx" TagName="top_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/bottom_ad.ascx" TagName="bottom_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>促销商品</title></head>
<body>
<uc1:header ID="Header1" runat="server" />
<uc1:top_ad ID="Top_ad1" runat="server" />
<%= CategoryBind() %>
<%= GoodsBind() %>
<%= NewPromotionGoods() %>
<uc1:bottom_ad ID="Bottom_ad1" runat="server" />
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
