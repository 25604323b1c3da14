<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.member.member_msg" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员留言</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
function CheckSelect(b, a) { return a != "del" || confirm("确定删除选中的留言吗？"); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>会员留言</h2>
<p>类型：<asp:DropDownList ID="msg_type" runat="server"><asp:ListItem Value="0">全部</asp:ListItem></asp:DropDownList>
标题：<input id="keyname" runat="server" type="text" />
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/search.gif" AlternateText="搜索" OnClick="ImageButton2_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="msgid" AllowPaging="true" PageSize="20"
 OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="memberid" HeaderText="会员" />
<asp:HyperLinkField DataTextField="title" DataNavigateUrlFields="msgid" DataNavigateUrlFormatString="member_msg_add.aspx?mid={0}" HeaderText="标题" />
<asp:BoundField DataField="updatetime" HeaderText="留言时间" />
<asp:BoundField DataField="msgtypeid" HeaderText="类型" />
<asp:BoundField DataField="replaytime" HeaderText="回复时间" />
<asp:BoundField DataField="states" HeaderText="状态" />
<asp:BoundField DataField="msgid" />
<asp:HyperLinkField Text="删除" DataNavigateUrlFields="msgid" DataNavigateUrlFormatString="member_msg.aspx?action=del&amp;mid={0}" />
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
