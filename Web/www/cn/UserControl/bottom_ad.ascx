<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.bottom_ad" %>
<%= bottomAdBind() %>
