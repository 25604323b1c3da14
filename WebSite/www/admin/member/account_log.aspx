<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.member.account_log" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员积分</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>会员积分</h2>
<p><asp:Label ID="total" runat="server" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="scoreid" AllowPaging="true" PageSize="20"
 OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="scorename" HeaderText="说明" />
<asp:BoundField DataField="scoreprice" HeaderText="积分" />
<asp:BoundField DataField="content" HeaderText="内容" />
<asp:BoundField DataField="updatetime" HeaderText="时间" />
</Columns>
</asp:GridView>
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
