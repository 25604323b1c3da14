<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.member.member_account_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员账户</title></head>
<body>
<form id="form1" runat="server">
<h2>会员账户</h2>
<p>会员电子邮件：<input id="memberlogin" runat="server" type="text" /></p>
<p>金额：<input id="price1" runat="server" type="text" /></p>
<p>支付方式：<asp:DropDownList ID="pay" runat="server" /></p>
<p>类型：<asp:RadioButtonList ID="atype" runat="server" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">充值</asp:ListItem><asp:ListItem Value="1">扣款</asp:ListItem></asp:RadioButtonList></p>
<p>会员说明：<asp:TextBox ID="usercontent" runat="server" TextMode="MultiLine" /></p>
<p>管理员备注：<asp:TextBox ID="membercontent" runat="server" TextMode="MultiLine" /></p>
<p>状态：<asp:RadioButtonList ID="states" runat="server" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">未确认</asp:ListItem><asp:ListItem Value="1">已确认</asp:ListItem></asp:RadioButtonList></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
