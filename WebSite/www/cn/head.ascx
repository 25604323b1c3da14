<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.head" %>
<div>
<a href="index.aspx">首页</a> |
<a href="products_category.aspx">所有商品</a> |
<a href="hotpro.aspx?sid=1">热卖商品</a> |
<a href="ProfessionArea.aspx?sid=2">礼品卡专区</a> |
<a href="hotpro.aspx?sid=3">零售商品</a> |
<a href="hotpro.aspx?sid=4">会员商品</a> |
<a href="ValidateCard.aspx">礼品卡查询</a> |
<a href="news.aspx">新闻中心</a> |
<a href="messages.aspx">留言</a> |
<a href="orderlist.aspx">订单查询</a> |
<a href="login.aspx">会员登录</a> |
<a href="userinfo.aspx">会员中心</a> |
<a href="logout.aspx">退出</a>
</div>
