<%@ WebHandler Language="C#" Class="Web.cn.points_for" %>
