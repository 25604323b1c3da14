<%@ WebHandler Language="C#" Class="Web.cn.login" %>
