<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.group_buy_header" %>
<%= UserBind() %>
<%= GroupBuyCategoryBind() %>
