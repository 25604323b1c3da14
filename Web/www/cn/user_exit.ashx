<%@ WebHandler Language="C#" Class="Web.cn.user_exit" %>
