<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.browesProduct" %>
<h3>最近浏览</h3>
<%= BrowesProductHTML %>
