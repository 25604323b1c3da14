<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.title.vote" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>在线调查</title></head>
<body>
<form id="form1" runat="server">
<h2>在线调查</h2>
<p><a href="vote_add.aspx">添加调查</a></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="voteid">
<Columns>
<asp:HyperLinkField DataTextField="vote" DataNavigateUrlFields="voteid" DataNavigateUrlFormatString="vote_add.aspx?vid={0}" HeaderText="调查主题" />
<asp:BoundField DataField="time1" HeaderText="开始时间" />
<asp:BoundField DataField="time2" HeaderText="结束时间" />
<asp:TemplateField HeaderText="多选"><ItemTemplate><%# Convert.ToBoolean(Eval("isselect")) ? "是" : "否" %></ItemTemplate></asp:TemplateField>
<asp:HyperLinkField Text="修改" DataNavigateUrlFields="voteid" DataNavigateUrlFormatString="vote_add.aspx?vid={0}" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
