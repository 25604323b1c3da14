<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.website" %>
