<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.title.vote_add" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>在线调查</title>
<script type="text/javascript">
function CheckFrm() { if (document.getElementById("vote").value == "") { alert("请输入调查主题！"); return false; } return true; }
</script>
</head>
<body>
<form runat="server">
<h2>在线调查</h2>
<p>调查主题：<input id="vote" runat="server" type="text" size="50" /></p>
<p>开始时间：<input id="time1" runat="server" type="text" /> 结束时间：<input id="time2" runat="server" type="text" /></p>
<p><asp:CheckBox ID="isselect" runat="server" Text="多选" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
