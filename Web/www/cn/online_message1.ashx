<%@ WebHandler Language="C#" Class="Web.cn.online_message1" %>
