<%@ WebHandler Language="C#" Class="Web.backstage.initialize" %>
