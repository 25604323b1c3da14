<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="WebSite.admin.template" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>模板</title></head>
<body>
<form id="form1" runat="server">
<h2>模板</h2>
<p><a href="addtemplate.aspx">添加模板</a></p>
<asp:DataList ID="DataList1" runat="server" RepeatColumns="4">
<ItemTemplate><asp:RadioButton ID="rbttruck" runat="server" GroupName='<%# Eval("modelid") %>' Checked='<%# Convert.ToBoolean(Eval("visible")) %>' Text='<%# Eval("modelname") %>' AutoPostBack="true" OnCheckedChanged="SetFalseone" />
<a href="addtemplate.aspx?tid=<%# Eval("modelid") %>">编辑</a></ItemTemplate>
</asp:DataList>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/save.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
