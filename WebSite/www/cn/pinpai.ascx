<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.pinpai" %>
<div style="display:<%= isshow %>">
<h3>品牌</h3>
<ul><%= pinmsg %></ul>
</div>
