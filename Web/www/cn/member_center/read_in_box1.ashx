<%@ WebHandler Language="C#" Class="Web.cn.member_center.read_in_box1" %>
