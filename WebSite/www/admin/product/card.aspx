<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.card" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>礼品卡</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
function CheckSelect(b, a) { return a != "del" || confirm("确定删除选中的礼品卡吗？"); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>礼品卡</h2>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="cardid" AllowPaging="true" PageSize="10" AllowSorting="true"
 OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="cardcode" HeaderText="卡号" SortExpression="cardcode" />
<asp:BoundField DataField="cardpas" HeaderText="密码" />
<asp:BoundField DataField="cardprice" HeaderText="金额" />
<asp:BoundField DataField="states" HeaderText="状态" />
<asp:HyperLinkField Text="删除" DataNavigateUrlFields="cardid" DataNavigateUrlFormatString="card.aspx?action=del&amp;cid={0}" />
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
