<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.score" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimg" Src="leftimg.ascx" %>
<%@ Register TagPrefix="uc" TagName="category" Src="category.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>我的积分</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:leftimg ID="leftimg_1" runat="server" />
<uc:category ID="category_1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<p>积分：<%= score1 %> / <%= score2 %> / <%= score3 %></p>
<table>
<tr><th>项目</th><th>积分</th><th>说明</th><th>时间</th></tr>
<%= scoremsg %>
</table>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
