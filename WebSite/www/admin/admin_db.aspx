<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.admin_db" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>数据库</title></head>
<body>
<form id="form1" runat="server">
<h2>备份数据库</h2>
<p>当前数据库：<asp:TextBox ID="TextBox1" runat="server" /> 备份目录：<asp:TextBox ID="TextBox2" runat="server" Text="Databackcopy" /> 备份名称：<asp:TextBox ID="TextBox3" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/backup.gif" AlternateText="备份" OnClick="ImageButton1_Click" /></p>
<h2>恢复数据库</h2>
<p>备份数据库：<asp:TextBox ID="TextBox4" runat="server" /> 目标数据库：<asp:TextBox ID="TextBox5" runat="server" />
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="images/restore.gif" AlternateText="恢复" OnClick="ImageButton2_Click" /></p>
<h2>压缩数据库</h2>
<p>数据库：<asp:TextBox ID="TextBox6" runat="server" />
<asp:ImageButton ID="ImageButton3" runat="server" ImageUrl="images/compact.gif" AlternateText="压缩" OnClick="ImageButton3_Click" /></p>
</form>
</body>
</html>
