<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.cn.UserControl.recommend_brand" %>
<%= RecommendBrandBind() %>
