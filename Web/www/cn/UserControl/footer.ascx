<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.footer" %>
<%= ArticleTypeBind() %>
<%= CustomerServiceBind() %>
<%= CustomerCodeBind() %>
