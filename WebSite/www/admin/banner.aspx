<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="WebSite.admin.banner" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Flash 设置</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>Flash 设置</h2>
<asp:DataList ID="DataList1" runat="server" RepeatDirection="Horizontal">
<ItemTemplate><asp:RadioButton ID="rbttruck" runat="server" GroupName='<%# Eval("modelid") %>' Text='<%# Eval("modelname") %>' Checked='<%# Convert.ToBoolean(Eval("visible")) %>' AutoPostBack="true" OnCheckedChanged="SetFalseone" /></ItemTemplate>
</asp:DataList>
<p><asp:Label ID="Label1" runat="server" /></p>
<asp:DataList ID="DataList2" runat="server">
<ItemTemplate><img src="../uploadfile/<%# Eval("flashpic") %>" alt="" height="60" />
链接：<input type="text" name="content_<%# Eval("flashid") %>" value="<%# Eval("flashurl") %>" />
<a href="banner.aspx?action=del&amp;flashid=<%# Eval("flashid") %>" onclick="return confirm('确定删除吗？');">删除</a></ItemTemplate>
</asp:DataList>
<asp:Panel ID="Panel5" runat="server">
<p>图片（jpg、gif）：<input id="File8" type="file" runat="server" /> 链接：<input type="text" name="text" /></p>
</asp:Panel>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/save.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
