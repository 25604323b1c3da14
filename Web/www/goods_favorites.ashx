<%@ WebHandler Language="C#" Class="Web.goods_favorites" %>
