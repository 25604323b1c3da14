<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="WebSite.admin.language" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>语言设置</title></head>
<body>
<form id="form1" runat="server">
<h2>显示的语言</h2>
<asp:DataList ID="DataList1" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" Text='<%# Eval("languages") %>' Checked='<%# Convert.ToBoolean(Eval("visible")) %>' /></ItemTemplate>
</asp:DataList>
<h2>默认语言</h2>
<asp:DataList ID="DataList2" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:RadioButton ID="rbttruck" runat="server" GroupName='<%# Eval("languageid") %>' Text='<%# Eval("languages") %>' Checked='<%# Convert.ToBoolean(Eval("istrue")) %>' AutoPostBack="true" OnCheckedChanged="SetFalseone" /></ItemTemplate>
</asp:DataList>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/save.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
