<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.logout" %>
