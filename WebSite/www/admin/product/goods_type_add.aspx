<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.goods_type_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>设置类型图片</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>设置类型图片</h2>
<asp:Panel ID="Panel5" runat="server">
<p>图片：<asp:TextBox ID="pic" runat="server" /> <input id="file1" type="file" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></p>
</asp:Panel>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
