<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.member_center.in_box" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/top_ad.ascx" TagName="top_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/member_menu.ascx" TagName="member_menu" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>收件箱</title>
<script type="text/javascript">
function readInBox(id) {
    var row = document.getElementById("content" + id);
    row.hidden = !row.hidden;
    fetch("/cn/member_center/read_in_box1.ashx", { method: "POST", body: new URLSearchParams({ id: id }) });
}
</script>
</head>
<body>
<uc1:header ID="Header1" runat="server" />
<uc1:top_ad ID="Top_ad1" runat="server" />
<uc1:member_menu ID="Member_menu1" runat="server" />
<h2>收件箱</h2>
<table border="1">
<tr><th>标题</th><th>发件人</th><th>接收时间</th><th>状态</th><th>操作</th></tr>
<asp:Repeater ID="rptInBox" runat="server">
<ItemTemplate>
<tr>
<td><a href="javascript:readInBox(<%# Eval("id") %>);"><%# Eval("title") %></a></td>
<td><%# Eval("sender") %></td>
<td><%# Eval("receiveTime") %></td>
<td><%# Convert.ToBoolean(Eval("isRead")) ? "已读" : "未读" %></td>
<td><a href="in_box.html?id=<%# Eval("id") %>" onclick="return confirm('确定删除吗？');">删除</a></td>
</tr>
<tr id="content<%# Eval("id") %>" hidden="hidden"><td colspan="5"><%# Eval("content") %></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
