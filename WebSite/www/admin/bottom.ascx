<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.bottom" %>
<p>礼品卡商城管理后台</p>
