<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.checkcode" %>
