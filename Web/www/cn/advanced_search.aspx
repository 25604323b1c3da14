<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.advanced_search" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>高级搜索</title><script src="/cn/shop.js"></script></head>
<body>
<uc1:header ID="Header1" runat="server" />
<form action="goods_list.html" method="get" onsubmit="dropEmpty(this);">
<p>关键字：<input type="text" name="kw" /></p>
<p>分类：<select name="cid"><option value="">不限</option><%= CategoryBind() %></select></p>
<p>品牌：<select name="bid"><option value="">不限</option><%= BrandBind() %></select></p>
<p>价格：<input type="text" name="price" />（如 100-300）</p>
<p>上架日期：<input type="text" name="minDate" /> 至 <input type="text" name="maxDate" />（yyyy-MM-dd）</p>
<p>商品编号：<input type="text" name="gn" /></p>
<p><input type="submit" value="搜索" /></p>
</form>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
