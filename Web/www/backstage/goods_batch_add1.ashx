<%@ WebHandler Language="C#" Class="Web.backstage.goods_batch_add1" %>
