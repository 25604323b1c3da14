<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.company.CompanyManager" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>经销商</title></head>
<body>
<form id="form1" runat="server">
<h2>经销商</h2>
<table>
<tr><td>登录名称：</td><td><asp:TextBox ID="txtUserName" runat="server" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
<tr><td>确认密码：</td><td><asp:TextBox ID="txtConfirmPass" runat="server" TextMode="Password" /></td></tr>
<tr><td>电子邮件：</td><td><asp:TextBox ID="txtEmail" runat="server" /></td></tr>
<tr><td>公司名称：</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td>类型：</td><td><asp:DropDownList ID="ddlCompanyType" runat="server"><asp:ListItem Value="1">经销商</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>地址：</td><td><asp:TextBox ID="txtAddress" runat="server" /></td></tr>
<tr><td>邮编：</td><td><asp:TextBox ID="txtPostcode" runat="server" /></td></tr>
<tr><td>电话：</td><td><asp:TextBox ID="txtTel" runat="server" /></td></tr>
<tr><td>传真：</td><td><asp:TextBox ID="txtFax" runat="server" /></td></tr>
<tr><td>QQ：</td><td><asp:TextBox ID="txtQQ" runat="server" /></td></tr>
<tr><td>联系人：</td><td><asp:TextBox ID="txtLinker" runat="server" /></td></tr>
</table>
<asp:HiddenField ID="hdCompany" runat="server" />
<asp:HiddenField ID="hdLoginUser" runat="server" />
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/save.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
