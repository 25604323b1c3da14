<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.category_brand" %>
<%= CategoryBrand() %>
