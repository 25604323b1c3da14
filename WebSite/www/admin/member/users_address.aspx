<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.member.users_address" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员收货地址</title></head>
<body>
<form runat="server">
<h2>会员收货地址</h2>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
<Columns>
<asp:BoundField DataField="cname" HeaderText="收货人" />
<asp:BoundField DataField="address" HeaderText="地址" />
<asp:BoundField DataField="post" HeaderText="邮编" />
<asp:BoundField DataField="tel" HeaderText="电话" />
<asp:BoundField DataField="phone" HeaderText="手机" />
<asp:BoundField DataField="email" HeaderText="电子邮件" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
