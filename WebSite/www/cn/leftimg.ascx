<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.leftimg" %>
<%= topic %>
