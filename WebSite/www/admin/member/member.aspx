<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.member.member" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员列表</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
function CheckSelect(b, a) { return a != "del" || confirm("确定删除选中的会员吗？"); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>会员列表</h2>
<p>会员名：<input id="memberlogin" runat="server" type="text" />
礼品卡号：<input id="cardCode" runat="server" type="text" />
电话：<input id="telPhone" runat="server" type="text" />
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/search.gif" AlternateText="搜索" OnClick="ImageButton2_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="memberid" AllowPaging="true" PageSize="20" OnRowDataBound="GridView1_RowDataBound">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="memberlogin" HeaderText="会员名" />
<asp:BoundField DataField="membername" HeaderText="姓名" />
<asp:BoundField DataField="email" HeaderText="电子邮件" />
<asp:BoundField DataField="tel1" HeaderText="电话" />
<asp:BoundField DataField="memberid" />
<asp:BoundField DataField="updatetime" HeaderText="注册时间" />
<asp:TemplateField HeaderText="礼品卡" />
<asp:TemplateField HeaderText="操作"><ItemTemplate>
<a href="users_address.aspx?mid=<%# Eval("memberid") %>">地址</a>
<a href="account_log.aspx?mid=<%# Eval("memberid") %>">积分</a>
<a href="../order/order.aspx?mid=<%# Eval("memberid") %>">订单</a>
<a href="member.aspx?action=del&amp;mid=<%# Eval("memberid") %>" onclick="return confirm('确定删除吗？');">删除</a>
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<p><asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/del.gif" AlternateText="删除选中" OnClick="ImageButton1_Click" /></p>
<p>
<asp:Label ID="LblRecordCount" runat="server" /> <asp:Label ID="LblCurrentIndex" runat="server" /> <asp:Label ID="LblPageCount" runat="server" />
<asp:LinkButton ID="btnFirst" runat="server" OnClick="PagerButtonClick">首页</asp:LinkButton>
<asp:LinkButton ID="btnPrev" runat="server" OnClick="PagerButtonClick">上一页</asp:LinkButton>
<asp:LinkButton ID="btnNext" runat="server" OnClick="PagerButtonClick">下一页</asp:LinkButton>
<asp:LinkButton ID="btnLast" runat="server" OnClick="PagerButtonClick">尾页</asp:LinkButton>
<asp:DropDownList ID="ddlCurrentPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
</p>
</form>
</body>
</html>
