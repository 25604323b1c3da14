<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.products_details" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="category" Src="category.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= proname %></title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:category ID="category_1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<p><a href="index.aspx">首页</a><%= classnames %></p>
<h1><%= proname %></h1>
<p><img src="<%= proimg %>" alt="<%= proname %>" width="<%= h3 %>" /></p>
<table><tr><%= pic %></tr></table>
<p>商品编号：<%= procode %></p>
<p>市场价：<%= proprice3 %></p>
<p><%= SPriceName %><%= proprice1 %></p>
<p>积分：<%= proscore %></p>
<p>浏览次数：<%= clicks %></p>
<form id="frm" runat="server">
<input type="hidden" name="pid" value="<%= Server.HtmlEncode(Request.QueryString["pid"]) %>" />
<input type="hidden" name="price" value="<%= price %>" />
<input type="hidden" name="score" value="<%= proscore %>" />
<p>规格：<input type="text" name="content" /></p>
<p>数量：<input type="text" name="pronum" value="1" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/buy.gif" AlternateText="放入购物车" OnClick="ImageButton1_Click" /></p>
</form>
<h3>相关商品</h3>
<iframe src="products_detfrm1.aspx?pid=<%= Server.UrlEncode(Request.QueryString["pid"]) %>" width="100%"></iframe>
<h3>相关文章</h3>
<iframe src="products_detfrm2.aspx?pid=<%= Server.UrlEncode(Request.QueryString["pid"]) %>" width="100%"></iframe>
<h3>商品配件</h3>
<iframe src="products_detfrm3.aspx?pid=<%= Server.UrlEncode(Request.QueryString["pid"]) %>" width="100%"></iframe>
<h3>商品评论</h3>
<iframe src="products_detfrm4.aspx?pid=<%= Server.UrlEncode(Request.QueryString["pid"]) %>" width="100%"></iframe>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
