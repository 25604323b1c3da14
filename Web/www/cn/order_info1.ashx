<%@ WebHandler Language="C#" Class="Web.cn.order_info1" %>
