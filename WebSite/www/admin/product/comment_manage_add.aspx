<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.comment_manage_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>评论回复</title></head>
<body>
<form id="form1" runat="server">
<h2>评论回复</h2>
<p>会员：<asp:Label ID="member" runat="server" /></p>
<p>商品：<asp:Label ID="pro" runat="server" /></p>
<p>时间：<asp:Label ID="updatetime" runat="server" /></p>
<p>标题：<asp:Label ID="title" runat="server" /></p>
<p>内容：<asp:Label ID="content" runat="server" /></p>
<p>评分：<asp:Label ID="score" runat="server" /></p>
<p>IP：<asp:Label ID="ipadd" runat="server" /></p>
<p>回复：<asp:TextBox ID="replays" runat="server" TextMode="MultiLine" /></p>
<p><asp:Button ID="Button1" runat="server" Text="审核通过" Visible="false" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="回复" OnClick="Button2_Click" /></p>
<p><a href="comment_manage.aspx">返回</a></p>
</form>
</body>
</html>
