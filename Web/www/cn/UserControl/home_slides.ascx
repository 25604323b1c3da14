<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.home_slides" %>
<%= HomeSlidesBind() %>
