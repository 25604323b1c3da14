<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.member.member_msg_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>回复留言</title></head>
<body>
<form id="form1" runat="server">
<h2>回复留言</h2>
<p>会员：<asp:Label ID="member" runat="server" /> 时间：<asp:Label ID="updatetime" runat="server" /></p>
<p>标题：<asp:Label ID="title" runat="server" /></p>
<p>内容：<asp:Label ID="content" runat="server" /></p>
<p>回复：<asp:TextBox ID="replays" runat="server" TextMode="MultiLine" /></p>
<p><asp:Button ID="Button2" runat="server" Text="回复" OnClick="Button2_Click" /></p>
</form>
</body>
</html>
