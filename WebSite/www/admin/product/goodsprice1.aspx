<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.goodsprice1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>批量调价</title>
<script type="text/javascript">
function CheckFrm() { if (isNaN(parseFloat(document.getElementById("price").value))) { alert("请输入百分比"); return false; } return true; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>批量调价</h2>
<p>分类：<asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">所有分类</asp:ListItem></asp:DropDownList></p>
<p>价格：<asp:RadioButtonList ID="selectList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="-1">市场价</asp:ListItem>
<asp:ListItem Value="0" Selected="True">本店价</asp:ListItem>
</asp:RadioButtonList></p>
<p><asp:RadioButtonList ID="selectList2" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="0" Selected="True">增加</asp:ListItem>
<asp:ListItem Value="1">减少</asp:ListItem>
</asp:RadioButtonList>
<asp:TextBox ID="price" runat="server" Columns="4" />%</p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click1" /></p>
</form>
</body>
</html>
