<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.products_detfrm4" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品评论</title></head>
<body>
<%= pinmsg %>
<form id="frm" runat="server">
<p>评论人：<%= members %></p>
<p>标题：<input type="text" name="title" /></p>
<p>评分：<select name="score"><option>5</option><option>4</option><option>3</option><option>2</option><option>1</option></select></p>
<p>内容：<textarea name="content"></textarea></p>
<p><asp:Button ID="Button1" runat="server" Text="发表评论" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
