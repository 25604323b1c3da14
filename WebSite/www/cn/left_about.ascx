<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.left_about" %>
