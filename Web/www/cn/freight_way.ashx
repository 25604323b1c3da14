<%@ WebHandler Language="C#" Class="Web.cn.freight_way" %>
