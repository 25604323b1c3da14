<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.userinfo" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimg" Src="leftimg.ascx" %>
<%@ Register TagPrefix="uc" TagName="category" Src="category.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员中心</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:leftimg ID="leftimg_1" runat="server" />
<uc:category ID="category_1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<p><a href="orderlist.aspx">我的订单</a> | <a href="score.aspx">我的积分</a> | <a href="messages.aspx">我的留言</a> | <a href="logout.aspx">退出</a></p>
<table><%= membermsg %></table>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
