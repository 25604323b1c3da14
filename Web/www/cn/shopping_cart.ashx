<%@ WebHandler Language="C#" Class="Web.cn.shopping_cart" %>
