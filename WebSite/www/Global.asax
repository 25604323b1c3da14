<%@ Application Language="C#" Inherits="WebSite.admin.global_asax" %>
