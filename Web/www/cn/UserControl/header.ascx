<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.header" %>
<%= UserBind() %>
<form action="/cn/goods_list.html" method="get">
<input type="text" name="kw" /><input type="submit" value="搜索" /> <a href="/cn/advanced_search.html">高级搜索</a>
</form>
<%= KeyWordsBind() %>
<%= MenuNavigationBind() %>
<%= BrandBind() %>
