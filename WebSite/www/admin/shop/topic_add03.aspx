<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.topic_add03" %>
<%@ Register Assembly="CuteEditor" Namespace="CuteEditor" TagPrefix="CE" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>专题介绍</title>
<script type="text/javascript">
function clicka() { return confirm("确定保存吗？"); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>专题介绍</h2>
<CE:Editor ID="WE_NewsContent" runat="server" />
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
