<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.link.addlink" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>友情链接</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2><asp:Label ID="Label1" runat="server" Text="添加友情链接" /></h2>
<table>
<tr><td>网站名称：</td><td><asp:TextBox ID="txtCn" runat="server" /></td></tr>
<tr><td>排序：</td><td><asp:TextBox ID="txtOrder" runat="server" Text="0" /></td></tr>
<tr><td>网址：</td><td><asp:TextBox ID="linkurl" runat="server" Text="http://" /></td></tr>
<tr id="smallfile" runat="server"><td>Logo：</td><td><asp:TextBox ID="linkfile" runat="server" /> <input id="file1" type="file" runat="server" /> <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></td></tr>
<tr><td></td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="显示" Checked="true" /></td></tr>
</table>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/save.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
