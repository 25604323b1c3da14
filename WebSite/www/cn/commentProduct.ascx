<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.commentProduct" %>
<h3>热卖商品</h3>
<%= CommentMsg %>
