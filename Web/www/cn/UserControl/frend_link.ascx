<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.frend_link" %>
<%= FrendLinkBins() %>
