<%@ WebHandler Language="C#" Class="Web.cn.member_center.confirm_receiving1" %>
