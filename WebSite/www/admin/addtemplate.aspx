<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.addtemplate" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>模板</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2><asp:Label ID="Label1" runat="server" Text="添加模板" /></h2>
<table>
<tr><td>模板名称：</td><td><asp:TextBox ID="modelname" runat="server" /></td></tr>
<tr><td>预览图：</td><td><asp:TextBox ID="picfile" runat="server" /> <input id="file1" type="file" runat="server" /> <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></td></tr>
<tr><td>宽 × 高 1：</td><td><asp:TextBox ID="width1" runat="server" Text="0" /> × <asp:TextBox ID="height1" runat="server" Text="0" /></td></tr>
<tr><td>宽 × 高 2：</td><td><asp:TextBox ID="width2" runat="server" Text="0" /> × <asp:TextBox ID="height2" runat="server" Text="0" /></td></tr>
<tr><td>宽 × 高 3：</td><td><asp:TextBox ID="width3" runat="server" Text="0" /> × <asp:TextBox ID="height3" runat="server" Text="0" /></td></tr>
<tr><td>宽 × 高 4：</td><td><asp:TextBox ID="width4" runat="server" Text="0" /> × <asp:TextBox ID="height4" runat="server" Text="0" /></td></tr>
<tr><td>宽 × 高 5：</td><td><asp:TextBox ID="width5" runat="server" Text="0" /> × <asp:TextBox ID="height5" runat="server" Text="0" /></td></tr>
<tr><td>宽 × 高 6：</td><td><asp:TextBox ID="width6" runat="server" Text="0" /> × <asp:TextBox ID="height6" runat="server" Text="0" /></td></tr>
</table>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/save.gif" AlternateText="保存" OnClick="ImageButton1_Click1" /></p>
</form>
</body>
</html>
