<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.system.navigatora" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>网站栏目</title>
<script type="text/javascript">
function boxes(chk) { return chk && chk.length !== undefined ? chk : (chk ? [chk] : []); }
function SelectCheckBox(chk, all) { var c = boxes(chk); for (var i = 0; i < c.length; i++) c[i].checked = all.checked; }
function CheckSelect(chk) { var c = boxes(chk); for (var i = 0; i < c.length; i++) if (c[i].checked) return true; alert('请选择要更新的栏目！'); return false; }
function open_menu(tr) { tr.style.display = tr.style.display == 'none' ? '' : 'none'; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>网站栏目</h2>
<p><a href="navigatora_edit.aspx">添加栏目</a></p>
<asp:Label ID="Label1" runat="server" />
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/update.gif" AlternateText="更新排序" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
