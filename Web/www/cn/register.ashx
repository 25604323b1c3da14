<%@ WebHandler Language="C#" Class="Web.cn.register" %>
