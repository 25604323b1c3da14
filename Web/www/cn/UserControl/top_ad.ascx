<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.top_ad" %>
<%= TopAdBind() %>
