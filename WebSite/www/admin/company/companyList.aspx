<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.company.companyList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>经销商列表</title></head>
<body>
<form id="form1" runat="server">
<h2>经销商列表</h2>
<p><a href="CompanyManager.aspx">添加经销商</a></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="Id">
<Columns>
<asp:HyperLinkField DataTextField="Name" DataNavigateUrlFields="Id" DataNavigateUrlFormatString="CompanyManager.aspx?id={0}" HeaderText="公司名称" />
<asp:BoundField DataField="Linker" HeaderText="联系人" />
<asp:BoundField DataField="Telephone" HeaderText="电话" />
<asp:BoundField DataField="Email" HeaderText="电子邮件" />
<asp:HyperLinkField Text="编辑" DataNavigateUrlFields="Id" DataNavigateUrlFormatString="CompanyManager.aspx?id={0}" />
<asp:HyperLinkField Text="删除" DataNavigateUrlFields="Id" DataNavigateUrlFormatString="CompanyManager.aspx?action=del&amp;id={0}" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
