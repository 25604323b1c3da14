<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.bottom" %>
<p>礼品卡商城 | <a href="../div.aspx">在线客服</a></p>
