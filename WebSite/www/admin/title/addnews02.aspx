<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.title.addnews02" %>
<%@ Register Assembly="CuteEditor" Namespace="CuteEditor" TagPrefix="CE" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>文章内容</title>
<script type="text/javascript">function clicka() { return true; }</script>
</head>
<body>
<form id="form1" runat="server">
<h2>文章内容</h2>
<CE:Editor ID="WE_NewsContent" runat="server" />
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
