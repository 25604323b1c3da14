<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.leftimgs" %>
<%= topic %>
