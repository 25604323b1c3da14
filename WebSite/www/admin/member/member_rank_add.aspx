<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.member.member_rank_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员等级</title></head>
<body>
<form id="form1" runat="server">
<h2>会员等级</h2>
<p>等级名称：<input id="rank" runat="server" type="text" /></p>
<p>积分下限：<input id="score1" runat="server" type="text" /> 积分上限：<input id="score2" runat="server" type="text" /></p>
<p>折扣(%)：<input id="score3" runat="server" type="text" /></p>
<p><asp:CheckBox ID="isshow" runat="server" Text="显示价格" /> <asp:CheckBox ID="ismember" runat="server" Text="特殊会员" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
