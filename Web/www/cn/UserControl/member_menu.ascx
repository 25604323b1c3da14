<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.member_menu" %>
<%= MemberMenuBind() %>
