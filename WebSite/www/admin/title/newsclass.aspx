<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.title.newsclass" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>文章分类</title>
<script type="text/javascript">
function SelectCheckBox(c, a) { if (!c) return; if (c.length == undefined) c.checked = a.checked; else for (var i = 0; i < c.length; i++) c[i].checked = a.checked; }
function CheckSelect(c) { return true; }
function open_menu(r) { r.style.display = r.style.display == "none" ? "" : "none"; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>文章分类</h2>
<p><a href="addnewsclass.aspx">添加文章分类</a></p>
<asp:Label ID="Label1" runat="server" />
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/update.gif" AlternateText="更新排序" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
