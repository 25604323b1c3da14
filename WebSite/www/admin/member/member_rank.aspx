<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.member.member_rank" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员等级</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
function CheckSelect(b, a) { return a != "del" || confirm("确定删除选中的等级吗？"); }
</script>
</head>
<body>
<form runat="server">
<h2>会员等级</h2>
<p><a href="member_rank_add.aspx">添加等级</a></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="rankid" OnRowDataBound="GridView1_RowDataBound">
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:HyperLinkField DataTextField="rank" DataNavigateUrlFields="rankid" DataNavigateUrlFormatString="member_rank_add.aspx?rankid={0}" HeaderText="等级名称" />
<asp:BoundField DataField="score1" HeaderText="积分下限" />
<asp:BoundField DataField="score2" HeaderText="积分上限" />
<asp:BoundField DataField="score3" HeaderText="折扣(%)" />
<asp:BoundField DataField="ismember" HeaderText="特殊会员" />
<asp:BoundField DataField="isshow" HeaderText="显示价格" />
<asp:BoundField DataField="rankid" />
<asp:HyperLinkField Text="删除" DataNavigateUrlFields="rankid" DataNavigateUrlFormatString="member_rank.aspx?action=del&amp;rankid={0}" />
</Columns>
</asp:GridView>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/del.gif" AlternateText="删除选中" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
