<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.member.member_account" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员账户</title></head>
<body>
<form id="form1" runat="server">
<h2>会员账户</h2>
<p><a href="member_account_add.aspx">添加账户记录</a></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="auserid">
<Columns>
<asp:HyperLinkField DataTextField="memberlogin" DataNavigateUrlFields="auserid" DataNavigateUrlFormatString="member_account_add.aspx?aid={0}" HeaderText="会员" />
<asp:BoundField DataField="email" HeaderText="电子邮件" />
<asp:BoundField DataField="price1" HeaderText="金额" />
<asp:BoundField DataField="payname" HeaderText="支付方式" />
<asp:TemplateField HeaderText="类型"><ItemTemplate><%# Eval("atype").ToString() == "1" ? "扣款" : "充值" %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="状态"><ItemTemplate><%# Eval("states").ToString() == "1" ? "已确认" : "未确认" %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="updatetime" HeaderText="时间" />
<asp:BoundField DataField="username" HeaderText="操作员" />
<asp:HyperLinkField Text="修改" DataNavigateUrlFields="auserid" DataNavigateUrlFormatString="member_account_add.aspx?aid={0}" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
