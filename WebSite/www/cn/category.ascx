<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.category" %>
<p><a href="products_category.aspx">商品分类</a></p>
