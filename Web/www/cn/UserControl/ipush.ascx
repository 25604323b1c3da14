<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.ipush" %>
<%= IpushBind() %>
