<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.module_navigation" %>
<%= ModuleNavigationBind() %>
