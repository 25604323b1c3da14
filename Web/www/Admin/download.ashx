<%@ WebHandler Language="C#" Class="Web.admin.download" %>
