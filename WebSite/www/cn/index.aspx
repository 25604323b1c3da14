<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="category" Src="category.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimg" Src="leftimg.ascx" %>
<%@ Register TagPrefix="uc" TagName="pinpai" Src="pinpai.ascx" %>
<%@ Register TagPrefix="uc" TagName="left_about" Src="left_about.ascx" %>
<%@ Register TagPrefix="uc" TagName="commentProduct" Src="commentProduct.ascx" %>
<%@ Register TagPrefix="uc" TagName="browesProduct" Src="browesProduct.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>礼品卡商城</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:category ID="category_1" runat="server" />
<form method="post" action="products_category.aspx">
<input type="text" name="keyname" /> <input type="submit" value="搜索" />
</form>
<uc:pinpai ID="pinpai1" runat="server" />
<uc:left_about ID="left_about1" runat="server" />
<uc:leftimg ID="leftimg_1" runat="server" />
<iframe src="Bulletin.aspx" title="公告"></iframe>
<uc:commentProduct ID="commentProduct1" runat="server" />
<uc:browesProduct ID="browesProduct1" runat="server" />
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
