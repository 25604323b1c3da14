<%@ WebHandler Language="C#" Class="Web.cn.member_center.user_password2" %>
