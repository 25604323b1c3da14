<%@ WebHandler Language="C#" Class="Web.cn.member_center.order_cancel" %>
