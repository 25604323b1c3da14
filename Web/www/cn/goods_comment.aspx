<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.goods_comment" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/top_ad.ascx" TagName="top_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>商品评价</title><script src="/cn/shop.js"></script></head>
<body>
<uc1:header ID="Header1" runat="server" />
<uc1:top_ad ID="Top_ad1" runat="server" />
<h6>商品评价</h6>
<p>商品：<%= GoodsNameBind() %></p>
<p>评论内容：<textarea id="txtaContent"></textarea></p>
<p>联系方式：<input id="txtContact" type="text" maxlength="50" /></p>
<p>验证码：<input id="txtCommentCode" type="text" maxlength="4" /><img src="/code.aspx?t=comment" alt="验证码" onclick="this.src = '/code.aspx?t=comment&a=' + Math.random();" /></p>
<p><input type="button" value="确定提交" onclick="goodsComment();" /><span id="spCommentCode"></span></p>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
