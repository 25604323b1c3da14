<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite._Default" %>
