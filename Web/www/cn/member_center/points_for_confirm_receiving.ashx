<%@ WebHandler Language="C#" Class="Web.cn.member_center.points_for_confirm_receiving" %>
