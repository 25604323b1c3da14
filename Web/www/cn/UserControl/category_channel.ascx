<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.channel_navigation" %>
<%= CategoryBestBind() %>
