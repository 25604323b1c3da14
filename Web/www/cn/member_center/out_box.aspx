<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.member_center.out_box" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/top_ad.ascx" TagName="top_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/member_menu.ascx" TagName="member_menu" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>发件箱</title></head>
<body>
<uc1:header ID="Header1" runat="server" />
<uc1:top_ad ID="Top_ad1" runat="server" />
<uc1:member_menu ID="Member_menu1" runat="server" />
<h2>发件箱</h2>
<table border="1">
<tr><th>标题</th><th>收件人</th><th>发送时间</th><th>操作</th></tr>
<asp:Repeater ID="rptOutBox" runat="server">
<ItemTemplate>
<tr>
<td><a href="javascript:void(0);" onclick="var r = document.getElementById('content<%# Eval("id") %>'); r.hidden = !r.hidden;"><%# Eval("title") %></a></td>
<td><%# Eval("addressee") %></td>
<td><%# Eval("sendTime") %></td>
<td><a href="out_box.html?id=<%# Eval("id") %>" onclick="return confirm('确定删除吗？');">删除</a></td>
</tr>
<tr id="content<%# Eval("id") %>" hidden="hidden"><td colspan="4"><%# Eval("content") %></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
