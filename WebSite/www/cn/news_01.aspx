<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.news_01" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= newsname %></title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<p><a href="news.aspx?tid=<%= Server.HtmlEncode(Request.QueryString["tid"]) %>"><%= classname %></a></p>
<h1><%= newsname %></h1>
<p>作者：<%= author %> 日期：<%= updatetime %></p>
<div><%= newscontent %></div>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
